/*
 * Lists history item states; CanFill is 0, so an unset item reads as CanFill.
 */
namespace Slots.Common.API.Model.TimeTravelBonus
{
    public enum TtbHistoryItemType
    {
        CanFill,
        Done,
        Missed,
    }
}
