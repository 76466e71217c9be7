/*
 * Progressive chest tied to a wild id. It parses states from a spin response, sets its step,
 * resets, and returns win and update animations and a substitute delay. It also starts a flight
 * from a reel and line with a completion callback.
 */
using System;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot237.ProgressiveChests {
    public interface ISlotChest {
        int WildId { get; }
        void ParseProgressiveStates(SpinResponse response);
        AbstractIntervalAction SetChestStep(bool action = false);
        void ResetChest();
        AbstractIntervalAction GetWinAnimation();
        AbstractIntervalAction GetUpdateAnimation();
        int GetSubstituteDelay();
        void StartFlying(int reelIndex, int lineIndex, Action onFlyEnded);
    }
}
