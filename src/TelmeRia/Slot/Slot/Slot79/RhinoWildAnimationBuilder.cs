/*
 * Builds an action sequence for winning lines. First it starts, in parallel, an animation on every
 * icon whose id is in the triggered list. Then it waits for the longest of those icons' animation
 * durations. Finally it stops all animations.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot79
{
    internal class RhinoWildAnimationBuilder
    {
        private readonly List<int> _triggeredIcons;
        private readonly ReelEngine _reelEngine;
        private readonly IIconModel _iconModel;
        private readonly int _reelCount;

        public RhinoWildAnimationBuilder(List<int> triggeredIcons, ReelEngine engine)
        {
            _triggeredIcons = triggeredIcons;
            _reelEngine = engine;
            _iconModel = _reelEngine.IconModel;
            _reelCount = _reelEngine.ReelConfig.ReelCount;
        }

        public AbstractIntervalAction Build(List<Line> winLines, List<List<int>> viewReels)
        {
            var longestWildAnimDuration = 0;
            var wildsAnimationList = new List<AbstractIntervalAction>();

            foreach (var line in winLines)
            {
                foreach (var index in line.IconsIndexes)
                {
                    // Indexes run row by row across the reels. With 5 reels, index 12 is reel 2,
                    // position 2.
                    int reelIndex = index % _reelCount;
                    int reelPosition = index / _reelCount;

                    // An icon that appears in several lines adds one start action per line.
                    if (_triggeredIcons.Contains(viewReels[reelIndex][reelPosition]))
                    {
                        // Duration of the icon's action keyed by the empty name, with a second
                        // argument of true. The cast below truncates it to int.
                        var duration = _iconModel.Icon(viewReels[reelIndex][reelPosition], true).GetActions()[""]
                            .DurationInMilliseconds;
                        if (duration > longestWildAnimDuration)
                            longestWildAnimDuration = (int)duration;

                        // Declared inside the loop, so each closure captures its own entity.
                        var iconEntity = _reelEngine.GetStopedEntity(reelIndex, reelPosition);
                        wildsAnimationList.Add(new FuncIntervalAction(() => { _reelEngine.StartAnimation(iconEntity, string.Empty); }, true));
                    }
                }
            }

            // With no matches, the wait is 0, but StopAllAnimations still runs.
            return new SequenceInterval(
                new ParallelInterval(wildsAnimationList),
                new EmptyIntervalAction(longestWildAnimDuration),
                new FuncIntervalAction(_reelEngine.StopAllAnimations, true));
        }
    }
}
