namespace MinigameEngine.Infrastructure.Enums
{
    /// <summary>
    /// Decides what a button touch sends as its value in ButtonsComponent.
    /// </summary>
    public enum SendType
    {
        None,

        /// <summary>
        /// Значение нажатой кнопки
        /// </summary>
        Index,

        /// <summary>
        /// Порядковый номер нажатия 
        /// </summary>
        Count,

        FinishGame,
        ClosePopup,
        OnUserInput,
        Auto
    }
}
