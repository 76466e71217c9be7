using System.Threading.Tasks;

namespace Slots.Common.Slot.DynamicAssets
{
    /// <summary>
    /// Tells whether a slot ships dynamic assets of a given type (a <see cref="SlotDynamicAssetType"/> name).
    /// </summary>
    public interface ISlotSupportedDynamicAssetTypesProvider
    {
        Task<bool> IsAssetTypeSupportedAsync(int slotId, string assetType);
    }
}
