/*
 * Config exposing an array of ReelSet entries.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot240
{
    public interface IReelSets
    {
        ReelSet[] Sets { get; }
    }
}
