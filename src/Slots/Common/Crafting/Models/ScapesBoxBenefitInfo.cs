namespace Slots.Common.Crafting.Models
{
    /// <summary>
    /// The palace scapes box a purchase gives: its type and the least it holds.
    /// </summary>
    public class ScapesBoxBenefitInfo
    {
        public int Type { get; set; }
        public int MinValue { get; set; }
    }
}
