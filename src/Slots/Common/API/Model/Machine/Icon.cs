/*
 * Holds one icon's integer position, value and type.
 */
namespace Slots.Common.API.Model.Machine
{
    public class Icon
    {
        public int position { get; set; }
        public int value { get; set; }
        public int type { get; set; }
    }
}
