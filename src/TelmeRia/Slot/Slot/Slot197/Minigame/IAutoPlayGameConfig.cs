namespace TelmeRia.Slot.Slot.Slot197.Minigame
{
    /// <summary>
    /// Auto play mini game confs
    /// </summary>
    public interface IAutoPlayGameConfig
    {
        /// <summary>
        /// Delay before mini game hide
        /// </summary>
        int DelayBeforeHide { get; set; }
        /// <summary>
        /// Delay before mini game start
        /// </summary>
        int DelayBeforeStart { get; set; }
        /// <summary>
        /// Delay before mini game win
        /// </summary>
        int DelayBeforeWin { get; set; }
        /// <summary>
        /// Delay before 'last' picking in mini game
        /// </summary>
        int DelayBetweenLast { get; set; }
        /// <summary>
        /// Max pickable items count in mini game
        /// </summary>
        int ItemCount { get; set; }
        /// <summary>
        /// Fixed pickable items count in mini game
        /// </summary>
        int FixedItemCount { get; set; }
        /// <summary>
        /// Mark hide delay
        /// </summary>
        int MaxHideDelay { get; set; }
        /// <summary>
        /// Min hide delay for mark
        /// </summary>
        int MinHideDelay { get; set; }
    }
}
