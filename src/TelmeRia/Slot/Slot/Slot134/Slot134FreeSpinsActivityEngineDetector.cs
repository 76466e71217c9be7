/*
 * Counts the free-spins activity as active on the first and last free spin as well as whenever the
 * base check says so. When there is no previous response, only the base check is used.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;

namespace TelmeRia.Slot.Slot.Slot134
{
    class Slot134FreeSpinsActivityEngineDetector : FreeSpinsActivityEngineDetector
    {
        public override bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            if (previous is null)
            {
                return base.IsActive(current);
            }
            
            if (IsFirstFreeSpin(current, previous) || IsLastFreeSpin(current, previous))
            {
                return true;
            }

            return base.IsActive(current);
        }
    }
}
