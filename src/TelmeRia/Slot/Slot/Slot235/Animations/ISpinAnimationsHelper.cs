/*
 * Derives spin animation details: wild reels, a response's wild reel and spin delay as ints, and
 * interval actions for a wild reel win and for dragon and mage animations.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot235.Animations {
    public interface ISpinAnimationsHelper {
        IList<int> GetWildReels();
        int GetWildReel(SpinResponse response);
        int GetSpinDelay(SpinResponse response);
        AbstractIntervalAction GetWildReelWinAction(int reel);
        AbstractIntervalAction GetDragonAnimation(SpinResponse response);
        AbstractIntervalAction GetMageAnimation(SpinResponse response);
    }
}
