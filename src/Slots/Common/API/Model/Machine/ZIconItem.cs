namespace Slots.Common.API.Model.Machine
{
    public class ZIconItem
    {
        public int position { get; set; }
        public int value { get; set; }
    }
}
