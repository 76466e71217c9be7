namespace TelmeRia.Slot.Slot.Slot58
{
    /// <summary>
    /// How many wild objects a reel keeps for each kind of symbol. The wilds of this machine are long
    /// icons as tall as the reel (Slot58SlotParams: height 4 on 4 lines), so a reel shows one at a time.
    /// </summary>
    internal static class SymbolPriority
    {
        public const int Wild = 1;
    }
}
