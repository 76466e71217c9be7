/*
 * Builds the free-spin wild animations and chooses which reels get an expanded wild.
 * ExpandWildAction turns every reel showing a wild into activator parameters plus a begin action
 * and a duration action, and plays all of them together in one ParallelInterval.
 * GetExpandableWildReels picks the reels whose wilds qualify for expansion, and that list is what
 * ExpandWildAction later receives as wildReels. GetStopWildAction stops every activator recorded
 * in the parameters that ExpandWildAction returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.SlotCommon.Slot94;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot143
{
    internal class Slot143FreeSpinsExpandableWildOperations : ExpandableWildOperations
    {
        public override Tuple<List<ReelActivatorParameters>, AbstractIntervalAction> ExpandWildAction(List<List<int>> viewReels,
                                                                                                      List<int> wildIcons,
                                                                                                      IWildEnumerator wildEnumerator,
                                                                                                      IReelAnimationActivator wildActivator,
                                                                                                      List<int> wildReels)
        {
            var actions = new List<AbstractIntervalAction>();
            var reelParameters = new List<ReelActivatorParameters>();
            for (var reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
            {
                // Intersect returns distinct ids, so wildList holds each wild id on the reel once,
                // and the count passed to GetIconPosition below is the number of different wild
                // ids, not the number of wild cells.
                var wildList = viewReels[reelIndex].Intersect(wildIcons).ToArray();
                if(wildList.Length == 0)
                {
                    continue;
                }
                
                // Only the first distinct wild id found on the reel is animated, so each reel gets
                // one parameter entry and two actions however many wilds it shows.
                var wildId = wildList.First();
                
                // 0 marks a reel listed in wildReels as expanding and int.MaxValue is used for the
                // rest; the same value goes into the parameters and into both actions.
                var begin = IsExpandableWild(wildReels,reelIndex) ? 0 : int.MaxValue;
                var reelIndex1 = reelIndex;
                var iconIndex = wildEnumerator.GetIconIndex(wildId, reelIndex, viewReels);
                var iconPosition = wildEnumerator.GetIconPosition(begin, wildList.Count());
                var reelActivatorParameter = new ReelActivatorParameters(reelIndex, iconPosition, iconIndex, begin);
                reelParameters.Add(reelActivatorParameter);
                actions.Add(ExpandableWildBeginAction(reelIndex1, iconPosition, wildId, begin, wildActivator));
                actions.Add(ExpandableWildBeginDuration(reelIndex, iconPosition, iconIndex, begin, wildActivator));
            }
            // The parameter list is returned so the caller can later hand it to GetStopWildAction.
            return new Tuple<List<ReelActivatorParameters>, AbstractIntervalAction>(reelParameters, new ParallelInterval(actions));
        }
        
        public override List<int> GetExpandableWildReels(List<List<int>> viewReels, IReadOnlyCollection<Line> winLines, List<int> wildIcons, IWildEnumerator wildEnumerator)
        {
            var expandWilds = new List<int>();
            // With no winning lines no reel expands, whatever wilds are showing.
            if(winLines.Count == 0)
                return expandWilds;
            
            for(var reel = 0; reel < viewReels.Count; reel++)
            {
                var reelView = viewReels[reel];
                // A reel qualifies only when all three checks pass; win-line icon indexes are
                // flattened, so index modulo reel count gives the reel, e.g. with 5 reels index 12
                // falls on reel 2.
                if(IsEquallyWildSize(reelView, wildEnumerator) && reelView.Intersect(Slot143Constants.ExpandedWildIds).Any() && winLines.Any(line => line.IconsIndexes.Select(idx => idx % viewReels.Count).Any(reelIndex => reelIndex == reel)))
                {
                    expandWilds.Add(reel);
                }
            }

            return expandWilds;
        }

        public override AbstractIntervalAction GetStopWildAction(IReelAnimationActivator wildActivator, IEnumerable<ReelActivatorParameters> reelActivatorParameters)
        {
            // The parameters are enumerated when the action runs, not when it is created, and
            // every recorded reel position is stopped with -1 as the last argument.
            return new Monosyne.Actions.FuncIntervalAction(() =>
            {
                foreach (var param in reelActivatorParameters)
                {
                    wildActivator.Stop(param.ReelNumber, param.IconPosition, param.IconIndex, -1);
                }
            }, true);
        }
    }
}
