/*
 * Saves and returns a response's original view reels as nested int lists, and filters a response's
 * wilds against the previous response.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot200 {
    public interface ISlot200ViewReelsProcessor {
        void LeaveOnlyNewWilds(SpinResponse response, SpinResponse previousResponse);
        void SaveOriginalViewReels(SpinResponse response);
        List<List<int>> GetOriginalViewReels();
    }
}
