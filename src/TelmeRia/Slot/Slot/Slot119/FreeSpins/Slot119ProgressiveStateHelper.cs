/*
 * Reads progressive state from spin responses and decides which engines take part in the
 * progressive count. The state id is overridable, so a subclass can track a different progressive.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot119.FreeSpins
{
    public class Slot119ProgressiveStateHelper {
        protected virtual int ProgressiveStateId => 0;

        public ProgressiveState GetProgressiveState(SpinResponse current) {
            // The type pattern also covers a null response or list. A missing or unmatched state
            // yields a fresh ProgressiveState instead of null.
            if (current?.ProgressiveStates is not List<ProgressiveState> progressiveStates || progressiveStates.Count == 0) {
                return new ProgressiveState();
            }

            for (var i = 0; i < progressiveStates.Count; i++) {
                if (progressiveStates[i].id == ProgressiveStateId) {
                    return progressiveStates[i];
                }
            }
            
            return new ProgressiveState();
        }

        public bool IsEndOfProgressReached(SpinResponse current) {
            ProgressiveState progress = GetProgressiveState(current);
            return progress != null && progress.currentProgress >= progress.progressiveSize;
        }

        public virtual bool IsProgressiveEngineActive(SpinResponse current, int reelEngineIndex) {
            if (current.ActiveGameZones == null || current.ActiveGameZones.Count == 0) {
                return false;
            }
                
            // Zone z makes engines 0 through z + 1 active, so zone 1 allows indexes up to 2.
            int maxEngines = current.ActiveGameZones[0] + 1;
            return reelEngineIndex <= maxEngines;
        }
    }
}
