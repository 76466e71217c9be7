/*
 * Adapts the shared expandable-wild rules for this slot and adds helpers for its stop-time wild
 * animation. Icon 2 is left out of the expandable set, every reel counts as equally sized, and the
 * begin action and begin delay both shrink to zero-length actions. WildPosition chooses a reel for
 * Slot135ExpandableWildComponent, and ExpandedWildSlotStopAction builds the animation that
 * component plays there. AllLinesBlinkAction merges every win line into one before updating the
 * wild activators.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon.Slot94;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using System;
using System.Linq;
using static ReelsEngine.Components.ComponentNames;

namespace TelmeRia.Slot.Slot.Slot135.WildAnimations
{
    internal class Slot135ExpandableWildOperations : ExpandableWildOperations
    {
        public override List<int> GetExpandableWildReels(
          List<List<int>> viewReels,
          IReadOnlyCollection<Line> winLines,
          List<int> wildIcons,
          IWildEnumerator wildEnumerator)
        {
            // The list is copied so that removing icon 2 leaves the caller's list unchanged.
            var wilds = new List<int>(wildIcons);
            wilds.Remove(2);
            return base.GetExpandableWildReels(viewReels, winLines, wilds, wildEnumerator);
        }

        /// <summary>
        /// The base logic is told every reel is equally sized, whatever the reel holds.
        /// </summary>
        protected override bool IsEquallyWildSize(List<int> viewReel, IWildEnumerator wildEnumerator)
        {
            return true;
        }

        public AbstractIntervalAction ExpandedWildSlotStopAction(MachineEnvironment environment, int wild)
        {
                // The sequence hides the stopped entity at reel 2, position wild, starts the wild
                // animation there, waits its duration and then shows the entity again. The delay
                // length is read once, when the action is built. Each entity step checks for null,
                // so a missing entity only skips the hide or show.
                return new SequenceInterval(
                    new FuncIntervalAction(() =>
                    {
                        var wildEntity = environment.ReelEngine.GetStopedEntity(2, wild);
                        if (wildEntity != null)
                        {
                            environment.ReelEngine.SetVisible(wildEntity, false);
                        }
                    }, true),
                    new FuncIntervalAction(() => environment.WildActivator.Start(2, 1, 15, wild), true),
                    new DelayAction((int)environment.WildActivator.AnimationDuration(2, 1, 15, wild)),
                    new FuncIntervalAction(() =>
                    {
                        var wildEntity = environment.ReelEngine.GetStopedEntity(2, wild);
                        if (wildEntity != null)
                        {
                            environment.ReelEngine.SetVisible(wildEntity, true);
                        }
                    }, true)
                );
        }

        public int WildPosition(List<List<int>> viewReels, List<int> wildsIconsIndexes)
        {
            // The scan starts at reel 2, so wilds on reels 0 and 1 are never reported.
            for (var reelNumber = 2; reelNumber < viewReels.Count; reelNumber++)
            {
                var viewReel = viewReels[reelNumber];
                // FirstOrDefault yields 0 when the reel holds none of the listed icons, so the
                // check for 0 skips such reels; a found value of 14 is skipped too. Example: reel
                // 2 = [3, 15, 7] with list [15] returns 2; if no reel qualifies, the result is -1.
                var wild = viewReel.Intersect(wildsIconsIndexes).FirstOrDefault();
                if (wild == 0 || wild == 14) continue;
                return reelNumber;
            }

            return -1;
        }

        /// <summary>
        /// A zero-length action means no begin animation is played before the expansion.
        /// </summary>
        protected override AbstractIntervalAction ExpandableWildBeginAction(int reel, int wildPosition, int id,
            int line,
            IReelAnimationActivator wildActivator)
        {
            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// A zero-length action here adds no begin delay either.
        /// </summary>
        protected override AbstractIntervalAction ExpandableWildBeginDuration(int reel, int wildPosition,
            int wildIndex,
            int line, IReelAnimationActivator wildActivator)
        {
            return new EmptyIntervalAction(0);
        }

        public override Tuple<List<ReelActivatorParameters>, AbstractIntervalAction> AllLinesBlinkAction(
            AbstractIntervalAction baseAction, IEnumerable<ReelActivatorParameters> oldParams,
            List<List<int>> viewReels,
            IReadOnlyCollection<Line> winLines, List<int> wildIcons, IWildEnumerator wildEnumerator,
            IReelAnimationActivator wildActivator, List<int> wildReels,
            int reelCount)
        {
            // With no win lines, no activator parameters are produced and the base action is
            // returned unchanged.
            if (winLines.Count == 0)
            {
                return new Tuple<List<ReelActivatorParameters>, AbstractIntervalAction>(
                    new List<ReelActivatorParameters>(), baseAction);
            }

            // The icon positions of all lines are merged without duplicates, so UpdateWildAction
            // runs once over their union rather than once per line.
            var wl = new Line
            {
                IconsIndexes = winLines.SelectMany(line => line.IconsIndexes).Distinct().ToList()
            };
            var wildActions =
                UpdateWildAction(oldParams, viewReels, wl, wildIcons, wildEnumerator, wildActivator, wildReels,
                    reelCount);

            // Only the activator parameters from UpdateWildAction are kept; the returned animation
            // is the base action as passed in.
            var animationAction = baseAction;
            return new Tuple<List<ReelActivatorParameters>, AbstractIntervalAction>(wildActions.Item1,
                animationAction);
        }
    }
}
