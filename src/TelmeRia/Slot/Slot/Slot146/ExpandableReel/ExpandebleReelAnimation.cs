/*
 * Builds one combined action that animates a flying object over each reel that changes size. All
 * start flights launch together, then a delay of _animationTime follows, then all stop flights run
 * together. Reels whose scale equals _simpleLineCount get no flight. The two lists are fields
 * reused by every call to GetReelAnimation.
 */
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot135.ReferenceAnimation;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal class ExpandebleReelAnimation : IExpandableReelAnimation
    {
        /// <summary>
        /// Cleared at the start of every GetReelAnimation call and then refilled.
        /// </summary>
        private readonly List<AbstractIntervalAction> _startFlights;
        private readonly List<AbstractIntervalAction> _stopFlights;
        private readonly ReferenceFlyingAnimationComponent _flyingAnimationComponent;
        private readonly int _simpleLineCount;
        private readonly int _animationTime;
        private readonly int _shift;

        public ExpandebleReelAnimation(ReferenceFlyingAnimationComponent flyingAnimationComponent, int simpleLineCount, int animationTime, int shift)
        {
            _flyingAnimationComponent = flyingAnimationComponent;
            _startFlights = new List<AbstractIntervalAction>();
            _stopFlights = new List<AbstractIntervalAction>();
            _simpleLineCount = simpleLineCount;
            _animationTime = animationTime;
            _shift = shift;
        }

        /// <summary>
        /// scales must have at least reelCount entries, one per reel, or indexing throws.
        /// </summary>
        public AbstractIntervalAction GetReelAnimation(int reelCount, Vector2D iconPos, Vector2D symbolSize, List<int> scales)
        {
            _startFlights.Clear();
            _stopFlights.Clear();
            StartAnimation(reelCount, iconPos, symbolSize, scales);
            StopAnimation(reelCount, iconPos, scales);

            return new SeriesAction(new ParallelInterval(_startFlights), new DelayAction(_animationTime), new ParallelInterval(_stopFlights));
        }

        private void StartAnimation(int reelCount, Vector2D iconPos, Vector2D symbolSize, List<int> scales)
        {
            for (int indexR = 0; indexR < reelCount; indexR++)
            {
                // Copies the loop index because a C# for-loop variable is shared across
                // iterations. Without the copy, every lambda would see reelCount when it runs.
                var reel = indexR;
                if (scales[reel] != _simpleLineCount)
                {
                    _startFlights.Add(new FuncIntervalAction(() =>
                    {
                        // Flies from (iconPos.X*reel, iconPos.Y) upward by symbol height times
                        // (largest scale + _shift). Example: iconPos (200, 600), reel 2, height
                        // 100, max 6, shift 1 goes from (400, 600) to (400, -100). scales.Max() is
                        // evaluated when the action runs.
                        _flyingAnimationComponent.StartAnimation(new Vector2D(iconPos.X * reel, iconPos.Y), new Vector2D(iconPos.X * reel, iconPos.Y - symbolSize.Y * (scales.Max() + _shift)), _animationTime);
                    }, true));
                }
            }
        }

        private void StopAnimation(int reelCount, Vector2D iconPos, List<int> scales)
        {
            for (int indexR = 0; indexR < reelCount; indexR++)
            {
                var reel = indexR;
                if (scales[reel] != _simpleLineCount)
                {
                    _stopFlights.Add(new FuncIntervalAction(() =>
                    {
                        // Stops the flight at the same start point the matching start flight used
                        // for that reel.
                        _flyingAnimationComponent.StopAnimation(new Vector2D(iconPos.X * reel, iconPos.Y));
                    }, true));
                }
            }
        }
    }
}
