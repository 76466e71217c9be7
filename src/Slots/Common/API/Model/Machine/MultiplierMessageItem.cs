/*
 * Holds a multiplier value together with a flag for whether it was won.
 */
namespace Slots.Common.API.Model.Machine
{
    public class MultiplierMessageItem
    {
        public int MultiplierValue { get; set; }
        public bool Won { get; set; }
    }
}
