/*
 * Lists sequence kinds; None is the single member, with the value 0.
 */
namespace Slots.Common.API.Model.TimeTravelBonus
{
    public enum TtbSequenceItemType
    {
        None,
    }
}
