/*
 * Requires a read-only BonusPrizeType, which is the constraint BonusLevelResponse<T> places on its
 * messages.
 */
namespace Slots.Common.API.Model.Machine
{
    public interface IBonusPrizeMessage
    {
        BonusPrizeType type { get; }
    }
}
