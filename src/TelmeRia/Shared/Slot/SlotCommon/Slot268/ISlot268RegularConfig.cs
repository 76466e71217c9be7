/*
 * Reel and line counts, plus the id, height and width of each of two tall icons.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot268
{
    public interface ISlot268RegularConfig
    {
        int ReelCount { get; }
        int LineCount { get; }
        int TallIconId1 { get; }
        int TallIconId2 { get; }
        int TallIcon1Height { get; }
        int TallIcon2Height { get; }
        int TallIcon1Width { get; }
        int TallIcon2Width { get; }
    }
}
