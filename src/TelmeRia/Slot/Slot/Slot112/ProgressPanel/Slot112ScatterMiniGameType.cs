namespace TelmeRia.Slot.Slot.Slot112.ProgressPanel
{
    /// <summary>
    /// Types or minigame for the Siribi Piribi mini slota.
    /// </summary>
    public enum Slot112ScatterMiniGameType
    {
        /// <summary>
        /// The minigame regular game that has silver bonus.
        /// </summary>
        Silver = 0,

        /// <summary>
        /// The minigame regular game that has gold bonus.
        /// </summary>
        Gold = 1,
    }

}
