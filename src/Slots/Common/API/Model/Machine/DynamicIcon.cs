/*
 * Holds an icon's id and integer value at an integer position.
 */
namespace Slots.Common.API.Model.Machine
{
    public class DynamicIcon
    {
        public int id { get; set; }
        public int position { get; set; }
        public int value { get; set; }
    }
}
