namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Character
{
    /// <summary>
    /// Способ перемещения персонажа.
    /// </summary>
    public enum MovingType
    {
        /// <summary>
        /// Использование анимаций в зависимости от угла поворота.
        /// </summary>
        Jump,

        /// <summary>
        /// Использование стандартной трансляции.
        /// </summary>
        Smoothly
    }
}
