/*
 * Edits the incoming spin response in place each time the state machine enters MakeRequest. While
 * the current or the previous response has free spins, it swaps rows 0 and 2 of every reel whose
 * row 0 holds icon 13. It does this both in engine 0's sub-view reels and in the response's view
 * reels. When both responses are mid-respin, it sets the current win amount to zero.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot218
{
    public class Slot218ResponseCorrector : EnvironmentComponent
    {
        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.ParamedEntered += MakeRequestParamedEntered;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
                GameStateMachine.MakeRequest.ParamedEntered -= MakeRequestParamedEntered;
            base.Unsubscribe();
        }

        private void MakeRequestParamedEntered(SpinResponse current, SpinResponse previous)
        {
            // && binds tighter than ||, so a null previous response only matters when the current
            // one has no free spins.
            if (current.FreeSpins.Count > 0 || previous != null && previous.FreeSpins.Count > 0)
            {
                CorrectReels(((MultiEngineMachineEnvironment)MachineEnvironment).MultiResponseHolder.SubViewReels[0]);
                CorrectReels(current.ViewReels);
            }

            if (previous != null && previous.ReSpinCount > 0 && current.ReSpinCount > 0)
            {
                current.WinAmount = 0;
            }
        }

        /// <summary>
        /// Each reel needs at least three rows. For example, [13, 5, 7] becomes [7, 5, 13], while
        /// [5, 13, 7] is left unchanged.
        /// </summary>
        private void CorrectReels(List<List<int>> viewReels)
        {
            for (int i = 0; i < viewReels.Count; i++)
            {
                if (viewReels[i][0] == 13)
                {
                    var tmp = viewReels[i][0];
                    viewReels[i][0] = viewReels[i][2];
                    viewReels[i][2] = tmp;
                }
            }
        }
    }
}
