namespace TelmeRia.Slot.Slot.Slot175
{
    /// <summary>
    /// Slot175's feature icons on the respin row (line 1) of a regular result. This build's values (no file gives them),
    /// from its module and landing animator: 13 and 14 are the icons that land with the feature, and 13 alone lands on
    /// that row in the base game, the respin icon that starts respins.
    /// </summary>
    internal static class Slot175RegularResult
    {
        public const int ReSpinIconId = 13;
        public const int FreeSpinIconId = 14;
    }
}
