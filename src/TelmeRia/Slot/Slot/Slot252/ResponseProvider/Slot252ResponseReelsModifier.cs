/*
 * Extends the base reels modifier to grids made of several copies of the reel block. When the
 * activity detector reports the mode active, the configured bounds are shifted into each
 * reelCount×lineCount block and replaced with the empty icon.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot204;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider
{
    public class Slot252ResponseReelsModifier : Slot204ResponseReelsModifier
    {
        private readonly int _reelCount;
        private readonly int _lineCount;

        public Slot252ResponseReelsModifier(IActivityEngineDetector activityEngineDetector, Rectangle reelBounds,
                                            IReadOnlyList<int> iconIds, int emptyIconId, int reelCount, int lineCount)
            : base(activityEngineDetector, reelBounds, iconIds, emptyIconId)
        {
            _reelCount = reelCount;
            _lineCount = lineCount;
        }

        public override void Modify(SpinResponse current, SpinResponse previous)
        {
            // Nothing is changed unless the detector, given both the current and the previous
            // response, reports the mode active.
            if (!_activityEngineDetector.IsActive(current.ViewReels, current, previous))
            {
                return;
            }

            // Only whole blocks are counted. For example, 15 view reels with reelCount 5 gives 3
            // block columns. ViewReels needs at least one reel for the [0] access.
            var restOfReels = current.ViewReels.Count / _reelCount;
            var restOfLines = current.ViewReels[0].Count / _lineCount;

            for (var dx = 0; dx < restOfReels; dx++)
            {
                for (var dy = 0; dy < restOfLines; dy++)
                {
                    // Example: with reelCount 5, lineCount 3 and bounds at (1,0), block (2,0)
                    // gives a rectangle at (11,0) with the original size.
                    var rect = new Rectangle(
                        _reelCount * dx + _reelBounds.X,
                        _lineCount * dy + _reelBounds.Y,
                        _reelBounds.Width,
                        _reelBounds.Height);

                    DoReplace(current, rect, _emptyIconId);
                }
            }
        }
    }
}
