using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot94;

namespace TelmeRia.Slot.Actions.ExpandableWilds
{
    /// <summary>
    /// The common expandable wild steps: a wild expands over its reel when the reel holds a wild as
    /// tall as the reel and a win line crosses the reel. The wild activator plays the expansion
    /// (the animation numbered by the row the wild starts from), then the cycle animation while the
    /// lines show, and stops it at the end.
    /// </summary>
    public class ExpandableWildOperations : IExpandableWildOperations
    {
        public virtual List<int> GetExpandableWildReels(List<List<int>> viewReels, IReadOnlyCollection<Line> winLines, List<int> wildIcons, IWildEnumerator wildEnumerator)
        {
            var wildReels = new List<int>();
            for (var reel = 0; reel < viewReels.Count; reel++)
            {
                var viewReel = viewReels[reel];
                if (viewReel.Intersect(wildIcons).Any() && IsEquallyWildSize(viewReel, wildEnumerator)
                    && winLines.Any(line => line.IconsIndexes.Any(index => index % viewReels.Count == reel)))
                {
                    wildReels.Add(reel);
                }
            }
            return wildReels;
        }

        public virtual bool IsExpandableWild(List<int> wildReels, int reel)
        {
            return wildReels.Contains(reel);
        }

        public virtual AbstractIntervalAction GetStopWildAction(IReelAnimationActivator wildActivator, IEnumerable<ReelActivatorParameters> reelActivatorParameters)
        {
            return new FuncIntervalAction(() =>
            {
                foreach (var parameters in reelActivatorParameters)
                {
                    wildActivator.Stop(parameters.ReelNumber, parameters.IconPosition, parameters.IconIndex, parameters.AnimationNumber);
                }
            }, true);
        }

        /// <summary>
        /// Every expandable wild reel expands from the row of its first wild, all reels together;
        /// the action lasts as long as the longest expansion.
        /// </summary>
        public virtual Tuple<List<ReelActivatorParameters>, AbstractIntervalAction> ExpandWildAction(List<List<int>> viewReels, List<int> wildIcons, IWildEnumerator wildEnumerator, IReelAnimationActivator wildActivator, List<int> wildReels)
        {
            var actions = new List<AbstractIntervalAction>();
            var reelParameters = new List<ReelActivatorParameters>();
            for (var reel = 0; reel < viewReels.Count; reel++)
            {
                if (!IsExpandableWild(wildReels, reel))
                {
                    continue;
                }

                var wildId = viewReels[reel].First(wildIcons.Contains);
                var line = viewReels[reel].IndexOf(wildId);
                var wildIndex = wildEnumerator.GetIconIndex(wildId, reel, viewReels);
                var wildPosition = wildEnumerator.GetIconPosition(line, viewReels[reel].Count(wildIcons.Contains));
                reelParameters.Add(new ReelActivatorParameters(reel, wildPosition, wildIndex, line));
                actions.Add(ExpandableWildBeginAction(reel, wildPosition, wildId, line, wildActivator));
                actions.Add(ExpandableWildBeginDuration(reel, wildPosition, wildIndex, line, wildActivator));
            }
            return new Tuple<List<ReelActivatorParameters>, AbstractIntervalAction>(reelParameters, new ParallelInterval(actions));
        }

        /// <summary>
        /// The expanded wilds on the reels the line crosses play the cycle animation; the wilds of
        /// oldParams stop first.
        /// </summary>
        public virtual Tuple<List<ReelActivatorParameters>, AbstractIntervalAction> UpdateWildAction(IEnumerable<ReelActivatorParameters> oldParams, List<List<int>> viewReels, Line winLine, List<int> wildIcons, IWildEnumerator wildEnumerator, IReelAnimationActivator wildActivator, List<int> wildReels, int reelCount)
        {
            var reelParameters = new List<ReelActivatorParameters>();
            foreach (var reel in winLine.IconsIndexes.Select(index => index % reelCount).Distinct())
            {
                if (!IsExpandableWild(wildReels, reel))
                {
                    continue;
                }

                var wildId = viewReels[reel].First(wildIcons.Contains);
                var wildIndex = wildEnumerator.GetIconIndex(wildId, reel, viewReels);
                var wildPosition = wildEnumerator.GetIconPosition(0, viewReels[reel].Count);
                reelParameters.Add(new ReelActivatorParameters(reel, wildPosition, wildIndex, WildActivator.CycleAnimation));
            }

            var action = new SeriesAction(GetStopWildAction(wildActivator, oldParams.ToList()),
                new FuncIntervalAction(() =>
                {
                    foreach (var parameters in reelParameters)
                    {
                        wildActivator.Start(parameters.ReelNumber, parameters.IconPosition, parameters.IconIndex, parameters.AnimationNumber);
                    }
                }, true));
            return new Tuple<List<ReelActivatorParameters>, AbstractIntervalAction>(reelParameters, action);
        }

        /// <summary>
        /// The wilds of all win lines cycle while baseAction blinks the lines.
        /// </summary>
        public virtual Tuple<List<ReelActivatorParameters>, AbstractIntervalAction> AllLinesBlinkAction(AbstractIntervalAction baseAction, IEnumerable<ReelActivatorParameters> oldParams, List<List<int>> viewReels, IReadOnlyCollection<Line> winLines, List<int> wildIcons, IWildEnumerator wildEnumerator, IReelAnimationActivator wildActivator, List<int> wildReels, int reelCount)
        {
            var allLines = new Line { IconsIndexes = winLines.SelectMany(line => line.IconsIndexes).Distinct().ToList() };
            var update = UpdateWildAction(oldParams, viewReels, allLines, wildIcons, wildEnumerator, wildActivator, wildReels, reelCount);
            return new Tuple<List<ReelActivatorParameters>, AbstractIntervalAction>(update.Item1, new SeriesAction(update.Item2, baseAction));
        }

        /// <summary>
        /// A wild expands over the reel only when the wild is as tall as the reel.
        /// </summary>
        protected virtual bool IsEquallyWildSize(List<int> viewReel, IWildEnumerator wildEnumerator)
        {
            return viewReel.Count == wildEnumerator.WildSize;
        }

        protected virtual AbstractIntervalAction ExpandableWildBeginAction(int reel, int wildPosition, int id, int line, IReelAnimationActivator wildActivator)
        {
            return new FuncIntervalAction(() => wildActivator.Start(reel, wildPosition, id, line), true);
        }

        /// <summary>
        /// Waits for the expansion animation to end.
        /// </summary>
        protected virtual AbstractIntervalAction ExpandableWildBeginDuration(int reel, int wildPosition, int wildIndex, int line, IReelAnimationActivator wildActivator)
        {
            return new DelayAction(wildActivator.AnimationDuration(reel, wildPosition, wildIndex, line));
        }
    }
}
