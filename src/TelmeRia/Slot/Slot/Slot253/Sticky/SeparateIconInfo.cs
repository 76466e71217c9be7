/*
 * Plain data carrier with an integer Id, From and To integers, and a double Value.
 */
namespace TelmeRia.Slot.Slot.Slot253.Sticky
{
    public class SeparateIconInfo
    {
        public int Id { get; set; }

        public int From { get; set; }

        public int To { get; set; }

        public double Value { get; set; }
    }
}
