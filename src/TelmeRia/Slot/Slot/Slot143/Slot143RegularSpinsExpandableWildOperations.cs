/*
 * Builds the opening animation step for expanding wilds in regular spins. It walks every view reel
 * and, for each reel the inherited `IsExpandableWild` accepts, picks one wild id on that reel. It
 * asks the wild enumerator for that wild's index and wave. It records a `ReelActivatorParameters`
 * entry and two start actions for that reel. It returns the parameter list together with one
 * `ParallelInterval`, so all chosen reels begin expanding at the same time.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Monosyne.Actions.Interval;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.SlotCommon.Slot94;
namespace TelmeRia.Slot.Slot.Slot143
{
    internal class Slot143RegularSpinsExpandableWildOperations : Slot143FreeSpinsExpandableWildOperations
    {
        #region Implementation of IExpandableWildOperations

        public override Tuple<List<ReelActivatorParameters>, AbstractIntervalAction> ExpandWildAction(List<List<int>> viewReels
            , List<int> wildIcons, IWildEnumerator wildEnumerator, IReelAnimationActivator wildActivator, List<int> wildReels)
        {
            var startActions = new List<AbstractIntervalAction>();
            var reelParameters = new List<ReelActivatorParameters>();
            for (var viewReel = 0; viewReel < viewReels.Count; viewReel++)
            {
                if (IsExpandableWild(wildReels, viewReel))
                {
                    // `Intersect` yields distinct ids, so a wild repeated on the reel counts once.
                    // Any reel accepted here must hold at least one wild id, because `First` needs
                    // a non-empty result.
                    var expandableWilds = viewReels[viewReel].Intersect(wildIcons).ToArray();
                    var wildId = expandableWilds.First();
                    // Every expanded wild is treated as starting at row 0. The same position feeds
                    // the wave lookup, the parameters and both start actions.
                    const int position = 0;
                    var reelIndex = viewReel;
                    var wildIndex = wildEnumerator.GetIconIndex(wildId, viewReel, viewReels);
                    var waveIndex = wildEnumerator.GetIconPosition(position, expandableWilds.Count());
                    var parameters = new ReelActivatorParameters(viewReel, waveIndex, wildIndex, position);
                    reelParameters.Add(parameters);
                    // The begin action and its duration action are added as a pair for each reel.
                    // The parallel interval therefore holds two actions for every expanding reel.
                    startActions.Add(ExpandableWildBeginAction(reelIndex, waveIndex, wildId, position, wildActivator));
                    startActions.Add(ExpandableWildBeginDuration(viewReel, waveIndex, wildIndex, position, wildActivator));
                }
            }
            return new Tuple<List<ReelActivatorParameters>, AbstractIntervalAction>(reelParameters, new ParallelInterval(startActions));
        }

        #endregion
    }
}
