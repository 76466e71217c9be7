/*
 * Prepares the initial reels for giant respins. Regular reels are replaced with the empty icon.
 * The giant reel rectangle is then repeated once per reelCount×lineCount block of the grid and
 * filled with the giant empty icon, using the plain empty icon as the extra id.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot252;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Modifiers
{
    public class Slot252GiantRespinInitialReelsModifier : Slot252InitialReelsModifierBase
    {
        private readonly Slot252Config _config;

        public Slot252GiantRespinInitialReelsModifier(Slot252Config config, ICondition<SpinResponse> canRunCondition)
            : base(canRunCondition)
        {
            _config = config;
        }

        public override void Modify(List<List<int>> reels)
        {
            var reelCount = _config.Regular.ReelCount;
            var lineCount = _config.Regular.LineCount;
            var giantReelBounds = _config.Respins.GiantReelBounds;

            // Counts only whole blocks, because integer division drops a partial block. For
            // example, 10 or 12 reels with reelCount 5 both give 2. reels must not be empty, since
            // reels[0] is read next.
            var restOfReels = reels.Count / reelCount;
            var restOfLines = reels[0].Count / lineCount;

            ReplaceRegularReels(reels, new List<int>() {_config.Respins.EmptyIconId});

            for (var dx = 0; dx < restOfReels; dx++)
            {
                for (var dy = 0; dy < restOfLines; dy++)
                {
                    // Moves the configured giant bounds into block (dx, dy). With reelCount 5,
                    // lineCount 3 and bounds at X=1, Y=0, block (1,1) starts at (6,3) and keeps
                    // the same width and height.
                    var rect = new Rectangle(
                        reelCount * dx + giantReelBounds.X,
                        lineCount * dy + giantReelBounds.Y,
                        giantReelBounds.Width,
                        giantReelBounds.Height);

                    ReplaceGiantReels(reels, rect, new List<int>() {_config.Respins.GiantEmptyIconId},
                                      _config.Respins.EmptyIconId);
                }
            }
        }
    }
}
