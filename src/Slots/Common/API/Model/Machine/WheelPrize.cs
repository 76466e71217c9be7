/*
 * Holds one wheel prize: its PrizeType, a double Value, and Mystery and Won flags.
 */
namespace Slots.Common.API.Model.Machine
{
    public class WheelPrize
    {
        public bool Mystery { get; set; }
        public PrizeType Type { get; set; }
        public double Value { get; set; }
        public bool Won { get; set; }
    }
}
