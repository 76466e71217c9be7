/*
 * Awaitable event that asks listeners to upgrade symbols for the given progressive stage.
 */
using TelmeRia.Shared.Slot.Common.Events;

namespace TelmeRia.Slot.Slot.Slot184.Events
{
    internal class Slot184UpgradeSymbolsEvent : AwaitEvent
    {
        public int CurrentStage { get; }

        public Slot184UpgradeSymbolsEvent(int currentStage)
        {
            CurrentStage = currentStage;
        }
    }
}
