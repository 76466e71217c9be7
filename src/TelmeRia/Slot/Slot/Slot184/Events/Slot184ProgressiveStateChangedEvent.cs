/*
 * Awaitable event that tells listeners which progressive stage is now current, by its stage id.
 */
using TelmeRia.Shared.Slot.Common.Events;

namespace TelmeRia.Slot.Slot.Slot184.Events
{
    public class Slot184ProgressiveStateChangedEvent : AwaitEvent
    {
        public int CurrentStageId { get; }

        public Slot184ProgressiveStateChangedEvent(int currentStage)
        {
            CurrentStageId = currentStage;
        }
    }
}
