namespace Slots.Common.Crafting.Models
{
    /// <summary>
    /// Marks that a purchase also counts on the stamp card; the payment screens only pass it on.
    /// </summary>
    public class StampCardBenefitIndication
    {
    }
}
