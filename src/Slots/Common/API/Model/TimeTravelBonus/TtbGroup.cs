/*
 * Wraps a TtbEventGroup value as the group's name.
 */
namespace Slots.Common.API.Model.TimeTravelBonus
{
    public class TtbGroup
    {
        public TtbEventGroup name { get; set; }
    }
}
