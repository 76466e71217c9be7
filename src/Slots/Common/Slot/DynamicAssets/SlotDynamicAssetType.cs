namespace Slots.Common.Slot.DynamicAssets
{
    /// <summary>
    /// Kinds of assets a slot can load on demand after its own resources.
    /// </summary>
    public enum SlotDynamicAssetType
    {
        Particles
    }
}
