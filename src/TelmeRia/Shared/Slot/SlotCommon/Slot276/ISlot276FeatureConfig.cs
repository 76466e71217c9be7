/*
 * Config giving a feature id and its total feature spins amount.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    public interface ISlot276FeatureConfig
    {
        int FeatureId { get; }
        int TotalFeatureSpinsAmount { get; }
    }
}
