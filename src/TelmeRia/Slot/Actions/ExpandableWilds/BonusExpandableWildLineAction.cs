/*
 * Builds the bonus-icon win for a spin with expandable wilds. It collects the bonus icons that lie
 * on the win lines, gives each one its own bound line, and hands them to a sound-and-blink line
 * action wrapped by the base's expanded-wild sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Sounds;

namespace TelmeRia.Slot.Actions.ExpandableWilds
{
    /// <summary>
    /// The bonus win with expandable wilds: the wilds expand, the bonus icons of the win lines are
    /// framed and play the animation while the frames blink with the win sound, and the wilds stop.
    /// </summary>
    public class BonusExpandableWildLineAction : BaseExpandableWildLineAction
    {
        protected readonly List<int> BonusIcons;

        public BonusExpandableWildLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
                                             IReelsLinesObject lineRenderer, ISpinConfig config, string animation, List<int> wildIcons,
                                             ISoundPlayerWrapper winSound, IWildEnumerator wildEnumerator, IReelAnimationActivator wildActivator,
                                             List<int> bonusIcons, IExpandableWildOperations wildOperations)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIcons, winSound, wildEnumerator, wildActivator, wildOperations)
        {
            // A null list becomes an empty one, so no icon matches and both batches stay empty.
            BonusIcons = bonusIcons ?? new List<int>();
        }

        protected override AbstractIntervalAction Build()
        {
            var item = new AnimationLinesDataItem();
            // Distinct stops a cell shared by several win lines from being framed twice.
            foreach (var index in WinLines.SelectMany(line => line.IconsIndexes).Distinct())
            {
                // Indexes run row by row: with 5 reels, index 12 gives reel 12 % 5 = 2 and row 12
                // / 5 = 2.
                var reel = index % ReelCount;
                var row = index / ReelCount;
                if (BonusIcons.Contains(ViewReels[reel][row]))
                {
                    item.IconsBatch.Add(new IconIndex(reel, row, ViewReels[reel][row]));
                    // Added right after its icon, so IconsBatch and LinesBatch pair up by
                    // position.
                    item.LinesBatch.Add(LineModel.GetSymbolBoundLine(index).Clone());
                }
            }
            return WithExpandedWilds(new SingleLineSoundBlinkAction(Engine, WinLines, item, new List<int>(), WinSound, LineModel, LineRenderer, Config, Animation));
        }
    }
}
