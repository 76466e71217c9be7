/*
 * Free-spins detector that reports inactive on the first and last free spin and otherwise defers
 * to the base check on the current response. With no previous response, only the base check
 * applies. The breaking-tiles component uses it to decide whether feature blast may unlock the
 * tiles.
 */
#region using

using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;

#endregion

namespace TelmeRia.Slot.Slot.Slot154.BreakingTiles
{
    internal class Slot154FreeSpinsActivityEngineDetector : FreeSpinsActivityEngineDetector
    {
        #region Public

        public override bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
        {
            if (previous == null)
            {
                return base.IsActive(current);
            }

            if (IsFirstFreeSpin(current, previous) || IsLastFreeSpin(current, previous))
            {
                return false;
            }

            return base.IsActive(current);
        }

        #endregion
    }
}
