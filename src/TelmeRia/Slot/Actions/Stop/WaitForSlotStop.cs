using System;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Actions.Stop
{
    /// <summary>
    /// Ends once the engine reports that every reel has stopped; it listens from its construction
    /// on, so it must be made before the last reel can land (as the stop actions do in their Build).
    /// </summary>
    public class WaitForSlotStop : WaitAction
    {
        public WaitForSlotStop(IReelEngine engine)
        {
            Action onSlotsStoped = null;
            onSlotsStoped = () =>
            {
                Skip = true;
                engine.SlotsStoped -= onSlotsStoped;
            };
            engine.SlotsStoped += onSlotsStoped;
        }
    }
}
