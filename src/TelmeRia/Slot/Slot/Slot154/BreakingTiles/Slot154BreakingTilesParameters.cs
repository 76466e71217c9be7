/*
 * Fixed timings: stagger step of 5 per tile, fly duration 1000 ms.
 */
namespace TelmeRia.Slot.Slot.Slot154.BreakingTiles
{
    public class Slot154BreakingTilesParameters : IBreakingTilesParameters
    {
        public int Delay => 5;

        public int FlyDuration => 1000;
    }
}
