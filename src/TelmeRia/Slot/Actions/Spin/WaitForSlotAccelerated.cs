using System;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Actions.Spin
{
    /// <summary>
    /// Ends once the engine reports that every reel has reached its spin speed; it listens from its
    /// construction on.
    /// </summary>
    public class WaitForSlotAccelerated : WaitAction
    {
        public WaitForSlotAccelerated(IReelEngine engine)
        {
            Action onSlotsAccelerated = null;
            onSlotsAccelerated = () =>
            {
                Skip = true;
                engine.SlotsAccelerated -= onSlotsAccelerated;
            };
            engine.SlotsAccelerated += onSlotsAccelerated;
        }
    }
}
