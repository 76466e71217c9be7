/*
 * Reel and line counts, plus empty, wild and scatter icon ids and two animation icon ids.
 */
namespace TelmeRia.Shared.Slot.SlotCommon.Slot260
{
    public interface ISlot260RegularConfig
    {
        int ReelCount { get; }
        int LineCount { get; }
        int EmptyIconId { get; }
        int WildId { get; }
        int ScatterId { get; }
        int WildAnimScatterId { get; }
        int ScatteAnimWildId { get; }
    }
}
