/*
 * Pairs a bet multiplier's id with its long value.
 */
namespace Slots.Common.API.Model.Machine
{
    public class MultiplierData
    {
        public int betMultiplierId { get; set; }
        public long betMultiplierValue { get; set; }
    }
}
