/*
 * Immutable payload holding a win type, an amount and an index; without an explicit index, Index
 * is int.MaxValue.
 */
namespace TelmeRia.Slot.Slot.Slot178
{
    internal class Slot178WinEffectEvent
    {
        public int Index { get; }
        public long WinAmount { get; }
        public WinType WinType { get; }
        
        public Slot178WinEffectEvent(WinType winType, long winAmount, int index = int.MaxValue)
        {
            Index = index;
            WinAmount = winAmount;
            WinType = winType;
        }
    }
}
