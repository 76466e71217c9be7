/*
 * Links a SKU to a promotion code through its integer PromocodeId.
 */
namespace Slots.Common.API.Model.SkuData
{
    public class PromocodeSkuData
    {
        public int PromocodeId { get; set; }
    }
}
