/*
 * Exposes a read-only integer jackpotId on the prize types that implement it.
 */
namespace Slots.Common.API.Model.Machine
{
    public interface IJackpotPrize
    {
        int jackpotId { get; }
    }
}
