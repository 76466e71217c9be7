/*
 * Lists event groups; the only member, TtbGroupFortune, has the value 0.
 */
namespace Slots.Common.API.Model.TimeTravelBonus
{
    public enum TtbEventGroup
    {
        TtbGroupFortune,
    }
}
