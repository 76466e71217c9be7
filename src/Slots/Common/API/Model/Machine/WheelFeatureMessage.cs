/*
 * Holds one wheel feature entry's integer Value and a flag for whether it was won.
 */
namespace Slots.Common.API.Model.Machine
{
    public class WheelFeatureMessage
    {
        public int Value { get; set; }
        public bool Won { get; set; }
    }
}
