using System.Collections.Generic;

namespace TelmeRia.Slot.SlotCommon.Slot237
{
    /// <summary>
    /// Settings of slot 237's key indicator: which progressive it follows, when its bubble shows and
    /// hides (milliseconds), and the progress counts of the first and second key.
    /// </summary>
    public interface ISlot237KeyIndicatorConfig
    {
        int KeyProgressiveId { get; }
        int BubbleHideTime { get; }
        int BubbleHideTimeOnStart { get; }
        int SpinCountToShowBubble { get; }
        int IdleMinInterval { get; }
        int IdleMaxInterval { get; }
        IList<int> FirstKeyProgressionCount { get; }
        IList<int> SecondKeyProgressionCount { get; }
    }
}
