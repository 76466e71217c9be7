/*
 * On each spin-request entry, rewrites every reel column made entirely of icon 12, first in the
 * first sub-view's reels and then in the main view reels. Newly rewritten columns are remembered
 * in `_fakedReels` by column index. A remembered column that shows all 12 again becomes all 14.
 * The indices of newly rewritten columns are collected and sent as one `SocksOnReels` event. The
 * map is shared by both views, so a column first rewritten in the sub-view is treated as already
 * seen in the main view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot248
{
    public class Slot248IconCorrector : SlotComponent
    {
        private readonly Random _random = new Random();
        private readonly Dictionary<int, List<int>> _fakedReels = new Dictionary<int, List<int>>();
        private readonly List<int> _reelsWithSock = new List<int>();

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
            // Cleared per request so the event reports only this spin's columns.
            _reelsWithSock.Clear();
            // Triggering only on the step from zero respins to a positive count, e.g. 0 → 3; 2 → 1
            // is not.
            var isTriggering = previous.ReSpinCount == 0 && current.ReSpinCount > 0;
            // Direct cast: throws `InvalidCastException` if the environment is not multi-engine.
            var multiMachineEnvironment = (MultiEngineMachineEnvironment) MachineEnvironment;
            CorrectReels(isTriggering, multiMachineEnvironment.MultiResponseHolder.SubViewReels[0]);
            CorrectReels(isTriggering, current.ViewReels);
            if (_reelsWithSock.Any())
            {
                // `Distinct` matters because both views can add the same column index.
                MachineEnvironment.EventAggregator.SendMessage(new Slot248Events.SocksOnReels(_reelsWithSock.Distinct().ToList()));
            }
        }

        private void CorrectReels(bool isTriggering, List<List<int>> viewReels)
        {
            // Column height comes from column 0, e.g. 3 rows gives [1,1,1] when triggering or
            // [13,13,13] otherwise.
            var icons = Enumerable.Repeat(isTriggering ? 1 : 13, viewReels[0].Count).ToList();
            if (isTriggering)
            {
                // Runs in each of the two calls when triggering.
                _fakedReels.Clear();
            }

            for (int i = 0; i < viewReels.Count; i++)
            {
                if (viewReels[i].TrueForAll(x => x == 12))
                {
                    if (_fakedReels.ContainsKey(i))
                    {
                        viewReels[i] = new List<int>(Enumerable.Repeat(14, viewReels[0].Count));
                    }
                    else
                    {
                        _fakedReels.Add(i, new List<int>(icons));
                        viewReels[i] = new List<int>(icons);
                        // One random row is forced to icon 1, e.g. row 1 turns [13,13,13] into
                        // [13,1,13].
                        viewReels[i][_random.Next(viewReels[0].Count)] = 1;
                        _reelsWithSock.Add(i);
                    }
                }
            }
        }
    }
}
