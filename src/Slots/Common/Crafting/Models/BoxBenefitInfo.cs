namespace Slots.Common.Crafting.Models
{
    /// <summary>
    /// The crafting boxes a purchase gives: the box type, how many, out of how many, its rareness and name.
    /// </summary>
    public class BoxBenefitInfo
    {
        public int Type { get; set; }
        public int Count { get; set; }
        public int TotalCount { get; set; }
        public int Rareness { get; set; }
        public string Name { get; set; }
    }
}
