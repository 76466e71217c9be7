/*
 * An empty SKU data type; its instances carry no fields.
 */
namespace Slots.Common.API.Model.SkuData
{
    public class PetProgressBoostSkuData
    {
    }
}
