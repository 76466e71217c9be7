using TelmeRia.Slot.Slot.Slot137;

namespace TelmeRia.Slot.Slot.Slot112
{
    /// <summary>
    /// Slot112's animation engine: engine 4, the 5x4 board laid over the four one-row engines
    /// (Slot112SlotParams), shown for the win animations as Slot137's is; engine 0 is the one set back to the
    /// view after re-spins.
    /// </summary>
    internal class Slot112AnimReelEngineComponent : Slot137AnimReelEngineComponent
    {
        public Slot112AnimReelEngineComponent() : base(4, 0)
        {
        }
    }
}
