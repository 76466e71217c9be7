namespace TelmeRia.Slot.Slot.Slot156
{
    /// <summary>
    /// Ids the builder wires slot 156 with: the icon that fills the free-spin progress panel (and
    /// lands, at most one a reel, with the base game's collectible) is the free-spin collectible.
    /// </summary>
    internal static class Slot156Helper
    {
        public const int ScatterFreeSpinId = Slot156Constants.FreeSpinsCollectibleId;
    }
}
