/*
 * Holds one time travel event: its group, image URL, integer index, and a wild flag.
 */
namespace Slots.Common.API.Model.TimeTravelBonus
{
    public class TimeTravelEvent
    {
        public TtbGroup group { get; set; }
        public string imageUrl { get; set; }
        public int index { get; set; }
        public bool wild { get; set; }
    }
}
