/*
 * Exposes a read-only double value on coin multiplier prize types.
 */
namespace Slots.Common.API.Model.Machine
{
    public interface ICoinsMultiplierPrize
    {
        double value { get; }
    }
}
