/*
 * Adjusts the engine-0 view reels after each spin request during regular free spins, and marks
 * responses that start a bonus game. When MakeRequest exits, CorrectReels first replaces certain
 * icons with random regular icons on reels that also show a wild, then remaps four icon indexes
 * across every reel. When MakeRequest is entered, the progressive checkpoints are scanned for
 * "START_BONUS_GAME" and IsBonus is set. Initialize loads the wild list and the response holder,
 * and both stay null if the environment is not multi-engine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon.Slot122;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot122
{
    internal class Slot122IconCorrector : EnvironmentComponent
    {
        private readonly Random _random = new Random();
        private MultiEngineResponseHolder _multiResponseHolder;
        /// <summary>
        /// Icon indexes of engine 0's wild icons; a reel holding any of them counts as a feature
        /// reel.
        /// </summary>
        private List<int> _wildIcons;

        public override void Initialize()
        {
            base.Initialize();

            if (MachineEnvironment is MultiEngineMachineEnvironment environment)
            {
                _wildIcons = environment.MultiSlotParams.Params[0].WildIcons.Select(item => item.IconIndex).ToList();
                _multiResponseHolder = environment.MultiResponseHolder;
            }
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.Exited += CorrectReels;
            GameStateMachine.MakeRequest.ParamedEntered += CheckBonusCondition;
        }

        private void CheckBonusCondition(SpinResponse current, SpinResponse previous)
        {
            // A response without progressive states is left unchanged, and IsBonus is never set
            // back to false here.
            if (current == null || current.ProgressiveStates == null)
            {
                return;
            }

            var states = current.ProgressiveStates;

            for (var i = 0; i < states.Count; i++)
            {
                if (states[i].checkpoints != null)
                {
                    for (int j = 0; j < states[i].checkpoints.Count; j++)
                    {
                        // The first matching checkpoint in any state is enough, and the search
                        // stops there.
                        if (states[i].checkpoints[j].winType == "START_BONUS_GAME")
                        {
                            current.IsBonus = true;
                            return;
                        }
                    }
                }
            }
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Exited -= CorrectReels;
                GameStateMachine.MakeRequest.ParamedEntered -= CheckBonusCondition;
            }

            base.Unsubscribe();
        }

        private void CorrectReels()
        {
            // Outside regular free spins the view reels are not touched.
            if (!MachineEnvironment.SlotState.IsRegularFreespins)
            {
                return;
            }

            // The lists are edited in place, so later readers of the holder's engine-0 view see
            // the corrected icons.
            var reels = _multiResponseHolder.SubViewReels[0];
            // This runs before the remap, so it sees the response's own values; a 28 produced by
            // the remap below is not replaced.
            RemoveLongIconsFromFeatureReel(reels);
            for (var i = 0; i < reels.Count; i++)
            {
                for (var j = 0; j < reels[i].Count; j++)
                {
                    var iconIndex = reels[i][j];
                    // Example: the reel [1, 7, 13] becomes [26, 7, 27], and any other index is
                    // written back unchanged.
                    switch (iconIndex)
                    {
                        case 3:
                            iconIndex = 28;
                            break;
                        case 15:
                            iconIndex = 29;
                            break;
                        case 1:
                            iconIndex = 26;
                            break;
                        case 13:
                            iconIndex = 27;
                            break;
                    }

                    reels[i][j] = iconIndex;
                }
            }
        }

        private void RemoveLongIconsFromFeatureReel(List<List<int>> viewReels)
        {
            for (var i = 0; i < viewReels.Count; i++)
            {
                // A reel is changed only when it holds a wild and also a mix of the icons 28, 4 or
                // 3 and other icons.
                if (ContainsFeature(viewReels[i]) && IsNeedToChange(viewReels[i]))
                {
                    RemoveIcons(viewReels[i]);
                }
            }
        }

        private bool ContainsFeature(List<int> reel)
        {
            return reel.Exists(item => _wildIcons.Contains(item));
        }

        /// <summary>
        /// True when at least one icon, but not every icon, is 28, 4 or 3. Example: [28, 3, 9] has
        /// 2 of 3 and changes, while [28, 28, 28] and [9, 9, 9] do not. With no wild icons the loop
        /// never runs and the result is false.
        /// </summary>
        private bool IsNeedToChange(List<int> reel)
        {
            bool differenceFlag = false;

            for (int i = 0; i < _wildIcons.Count; i++)
            {
                var differencesCount = reel.Count(item => item == 28 || item == 4 || item == 3);
                differenceFlag |= differencesCount > 0 && differencesCount < reel.Count;
            }

            return differenceFlag;
        }

        private void RemoveIcons(List<int> reel)
        {
            for (var i = 0; i < reel.Count; i++)
            {
                if (reel[i] == 28 || reel[i] == 4 || reel[i] == 3)
                {
                    // Each replacement is drawn separately, so two replaced rows can get different
                    // icons.
                    reel[i] = GetRandomLowIcon();
                }
            }
        }

        private int GetRandomLowIcon()
        {
            // Random.Next(n) returns 0 to n-1, so any entry of RegularSlotIcons can be picked.
            return Slot122Helper.RegularSlotIcons[_random.Next(Slot122Helper.RegularSlotIcons.Length)];
        }
    }
}
