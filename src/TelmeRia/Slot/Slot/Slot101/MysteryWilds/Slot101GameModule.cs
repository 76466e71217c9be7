namespace TelmeRia.Slot.Slot.Slot101.MysteryWilds
{
    /// <summary>
    /// Icon ids the mystery wilds show.
    /// </summary>
    internal static class Slot101GameModule
    {
        /// <summary>
        /// The sticky icon laid over a reel is the sticky wild.
        /// </summary>
        public const int StickyIndexId = Slot101Constants.StickyWildIcon;
    }
}
