/*
 * Declares no members, so an instance carries no fields.
 */
namespace Slots.Common.API.Model.DailyBonus
{
    public class DailyBonusInfoResponse
    {
    }
}
