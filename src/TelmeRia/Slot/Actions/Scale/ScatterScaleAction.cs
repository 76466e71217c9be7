using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Sounds;

namespace TelmeRia.Slot.Actions.Scale
{
    /// <summary>
    /// The scatter win: the spin sound stops, and the icons of the scatter win play the animation
    /// while the object pulses, with the win sound. No scatter win, no action.
    /// </summary>
    public class ScatterScaleAction : BaseAnimWinScaleAction
    {
        protected readonly ISoundPlayerWrapper SpinSound;
        protected readonly List<int> ScatterIcons;

        public ScatterScaleAction(IReelEngine engine, List<List<int>> viewReels, List<Line> winLines, ISpinConfig config, string animation,
                                  ISoundPlayerWrapper winLinesSound, ISoundPlayerWrapper spinSound, IEnumerable<int> scatterIcons, GameComponent objectToScale)
            : base(engine, winLines, viewReels, config, winLinesSound, animation, objectToScale)
        {
            SpinSound = spinSound;
            ScatterIcons = scatterIcons?.ToList() ?? new List<int>();
        }

        protected override AbstractIntervalAction Build()
        {
            var reelCount = ViewReels.Count;
            var line = GetScatterLine(reelCount);
            if (line == null)
            {
                return new EmptyIntervalAction(0);
            }

            var item = new AnimationScaleDataItem();
            foreach (var index in line.IconsIndexes)
            {
                item.IconsBatch.Add(new IconIndex(index % reelCount, index / reelCount, ViewReels[index % reelCount][index / reelCount]));
            }
            return new SeriesAction(new StopSoundAction(SpinSound),
                                    new PlaySoundAction(WinSound),
                                    CreateIconsScaleBlinkAction(item),
                                    new StopSoundAction(WinSound));
        }

        /// <summary>
        /// The first win with line index 0 that holds a scatter icon, or null.
        /// </summary>
        protected virtual Line GetScatterLine(int reelCount)
        {
            return WinLines.FirstOrDefault(line => line.LineIndex == 0
                && line.IconsIndexes.Any(index => ScatterIcons.Contains(ViewReels[index % reelCount][index / reelCount])));
        }
    }
}
