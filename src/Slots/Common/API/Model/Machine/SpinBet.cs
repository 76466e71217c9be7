/*
 * Wraps a spin's bet as a single long value.
 */
namespace Slots.Common.API.Model.Machine
{
    public class SpinBet
    {
        public long value { get; set; }
    }
}
