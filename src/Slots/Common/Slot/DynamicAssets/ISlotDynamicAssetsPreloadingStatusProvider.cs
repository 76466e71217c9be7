namespace Slots.Common.Slot.DynamicAssets
{
    /// <summary>
    /// Preloading state of the slots' dynamic assets: whether a slot is known and whether its preload has finished.
    /// </summary>
    public interface ISlotDynamicAssetsPreloadingStatusProvider
    {
        bool Contains(int slotId);

        bool IsPreloadingCompleted(int slotId);
    }
}
