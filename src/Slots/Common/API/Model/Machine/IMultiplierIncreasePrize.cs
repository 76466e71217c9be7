/*
 * Exposes a read-only integer amount on multiplier increase prize types.
 */
namespace Slots.Common.API.Model.Machine
{
    public interface IMultiplierIncreasePrize
    {
        int amount { get; }
    }
}
