/*
 * Rewrites view reels when a request is made after a spin in one of the tall-wild free-spin modes.
 * Any column whose cells are all symbol 12 is set to all 11. The change is made in place on both
 * the first sub-engine's view reels and the current response's view reels. The handler is attached
 * to MakeRequest's ParamedEntered.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using ReelNetAPI = TelmeRia.Core.ReelNetAPI;
using ReelNetApiFreeSpinMode = TelmeRia.Core.ReelNetAPI.FreeSpinMode;

namespace TelmeRia.Slot.Slot.Slot231
{
    public class Slot231ResponseCorrector : EnvironmentComponent
    {
        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.ParamedEntered += MakeRequestParamedEntered;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= MakeRequestParamedEntered;
            }

            base.Unsubscribe();
        }

        private void MakeRequestParamedEntered(SpinResponse current, SpinResponse previous)
        {
            // A null previous response maps to mode 0, which matches only if TallWildsFreeSpinIds
            // contains 0.
            if(Slot231Constants.TallWildsFreeSpinIds.Contains(previous?.freeSpinModeId ?? 0))
            {
                SetTallWilds(((MultiEngineMachineEnvironment) MachineEnvironment).MultiResponseHolder.SubViewReels[0]);
                SetTallWilds(MachineEnvironment.ResponseWrapper.CurrentResponse.ViewReels);
            }
        }

        private void SetTallWilds(List<List<int>> viewReels)
        {
            for (int i = 0; i < viewReels.Count; i++)
            {
                // For example, [12,12,12] becomes [11,11,11], while [12,5,12] is left unchanged.
                // All is true for an empty column, but the inner loop then does nothing.
                if (viewReels[i].All(x => x == 12))
                {
                    for (int j = 0; j < viewReels[i].Count; j++)
                    {
                        viewReels[i][j] = 11;
                    }
                }
            }
        }
    }
}
