/*
 * Builds and undoes the quick-hit feature animation on the main reel engine and a jackpot panel.
 * The constructor looks up a lamp glow and, for each jackpot item, a base and a top scene
 * component. GetQuickHitFeatureAction returns one sequence that does four things in order: it
 * lights the lamp, starts animations on every cell of the first sub-view that holds the feature
 * icon, steps through the jackpot items and ends with a fixed wait. ResetPanel sets all those
 * components back to their default state and stops the engine animations, so it is the step that
 * follows the sequence.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot150
{
    internal class Slot150QuickHitFeatureAnimator
    {
        /// <summary>
        /// Final pause, in milliseconds, added at the end of the sequence.
        /// </summary>
        private const int WaitAnimationTime = 1000;
        private const int AnimationTimeOffset = 375;
        /// <summary>
        /// Scene ids start at this number, so list index 0 holds jackpot_4 and jackpot_4_top;
        /// animItemsCount uses the same numbering.
        /// </summary>
        private const int StartJackpotItemsIndex = 4;
        private readonly MultiEngineMachineEnvironment _machineEnvironment;
        private readonly List<GameComponent> _jackpotItems = new List<GameComponent>();
        private readonly List<GameComponent> _jackpotItemsTop = new List<GameComponent>();
        private readonly GameComponent _lampGlow;
        private readonly int _jackpotItemsCount;

        private readonly int _quickHitFeatureIconId;

        public Slot150QuickHitFeatureAnimator(MultiEngineMachineEnvironment machineEnvironment, int jackpotItemsCount, int quickHitFeatureIconId)
        {
            _quickHitFeatureIconId = quickHitFeatureIconId;
            _jackpotItemsCount = jackpotItemsCount;
            _machineEnvironment = machineEnvironment;
            _lampGlow = _machineEnvironment.GameScene.FindById<GameComponent>("lamp_glow");
            // For jackpotItemsCount = 3 this loads jackpot_4 to jackpot_6 and their _top parts, so
            // both lists have the same length and order; ResetPanel indexes them together.
            for (int i = StartJackpotItemsIndex; i < _jackpotItemsCount + StartJackpotItemsIndex; i++)
            {
                var item = _machineEnvironment.GameScene.FindById<GameComponent>($"jackpot_{i}");
                _jackpotItems.Add(item);
                var itemTop = _machineEnvironment.GameScene.FindById<GameComponent>($"jackpot_{i}_top");
                _jackpotItemsTop.Add(itemTop);
            }
        }

        public AbstractIntervalAction GetQuickHitFeatureAction(int animItemsCount)
        {
            var actions = new List<AbstractIntervalAction>();
            actions.Add(new FuncIntervalAction(() => { _lampGlow.PostStateMachineEvent("active"); }));

            // Positions are read when the action is built, not when it runs, so the response must
            // already hold the current spin by then.
            var animPositions = GetJackpotIconsPositions();
            actions.Add(new FuncIntervalAction(() =>
            {
                for (int i = 0; i < animPositions.Count; i++)
                {
                    var rowPos = animPositions[i].Item1;
                    var colPos = animPositions[i].Item2;
                    var win = _machineEnvironment.MultiReelEngines.ReelEngines[0].GetForceStopedEntity(rowPos, colPos);
                    _machineEnvironment.MultiReelEngines.ReelEngines[0].StartAnimation(win, string.Empty, null);
                }
            }));

            // Subtracting the start index turns the count into list indices. With animItemsCount =
            // 7, i runs 0, 1, 2: items 0 and 1 get "active" and item 2 (jackpot_6) gets
            // "active_top". A count of 4 or less adds no item steps.
            for (int i = 0; i < animItemsCount - StartJackpotItemsIndex; i++)
            {
                var iCapture = i;
                if (iCapture != animItemsCount - StartJackpotItemsIndex - 1)
                {
                    // Each step runs beside a delay of 375 ms times its index (0, 375, 750 and so
                    // on), and the steps run one after another, so each later item waits longer
                    // than the one before.
                    actions.Add(new ParallelInterval(
                        new EmptyIntervalAction(AnimationTimeOffset * iCapture),
                        new FuncIntervalAction(() => { _jackpotItems[iCapture].PostStateMachineEvent("active"); })));
                }
                else
                {
                    // Only the last lit item posts "active_top" to its top part, and it uses that
                    // same event on its base item instead of "active".
                    actions.Add(new ParallelInterval(
                        new EmptyIntervalAction(AnimationTimeOffset * iCapture),
                        new FuncIntervalAction(() => { _jackpotItemsTop[iCapture].PostStateMachineEvent("active_top"); }),
                        new FuncIntervalAction(() => { _jackpotItems[iCapture].PostStateMachineEvent("active_top"); })
                    ));
                }
            }


            actions.Add(new EmptyIntervalAction(WaitAnimationTime));

            return new SequenceInterval(actions);
        }

        /// <summary>
        /// Posts "default" to every jackpot item pair and to the lamp, then stops animations on
        /// engine 0. This undoes everything GetQuickHitFeatureAction started, whatever count it was
        /// called with.
        /// </summary>
        public void ResetPanel()
        {
            for (int i = 0; i < _jackpotItemsCount; i++)
            {
                _jackpotItems[i].PostStateMachineEvent("default");
                _jackpotItemsTop[i].PostStateMachineEvent("default");
            }

            _lampGlow.PostStateMachineEvent("default");
            _machineEnvironment.MultiReelEngines.ReelEngines[0].StopAllAnimations();
        }

        /// <summary>
        /// Scans the first sub-view grid row by row and returns the (row, column) of every cell
        /// equal to the feature icon id, in scan order; an empty list means no cell animations
        /// start.
        /// </summary>
        private List<Tuple<int, int>> GetJackpotIconsPositions()
        {
            var result = new List<Tuple<int, int>>();
            var response = _machineEnvironment.MultiResponseHolder.SubViewReels[0];
            for (int rows = 0; rows < response.Count; rows++)
            {
                for (int cols = 0; cols < response[rows].Count; cols++)
                {
                    if (response[rows][cols] == _quickHitFeatureIconId)
                    {
                        result.Add(new Tuple<int, int>(rows, cols));
                    }
                }
            }

            return result;
        }
    }
}
