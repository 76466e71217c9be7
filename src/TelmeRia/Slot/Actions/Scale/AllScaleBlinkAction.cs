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
    /// Every icon of the win lines plays the line animation ("repeated") once, all together, while
    /// the object pulses. No win lines, no action.
    /// </summary>
    public class AllScaleBlinkAction : BaseAnimWinScaleAction
    {
        private const string LineAnimationName = "repeated";

        public AllScaleBlinkAction(IReelEngine engine, List<Line> winLines, List<List<int>> viewReels, ISpinConfig config,
                                   ISoundPlayerWrapper winSound, GameComponent objectToScale)
            : base(engine, winLines, viewReels, config, winSound, LineAnimationName, objectToScale)
        {
        }

        protected override AbstractIntervalAction Build()
        {
            if (WinLines.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }
            return CreateIconsScaleBlinkAction(GetAllWinIcons());
        }

        /// <summary>
        /// The icons of all win lines, each once (an icon index is row * reel count + reel).
        /// </summary>
        protected AnimationScaleDataItem GetAllWinIcons()
        {
            var item = new AnimationScaleDataItem();
            var reelCount = ViewReels.Count;
            foreach (var index in WinLines.SelectMany(line => line.IconsIndexes).Distinct())
            {
                item.IconsBatch.Add(new IconIndex(index % reelCount, index / reelCount, ViewReels[index % reelCount][index / reelCount]));
            }
            return item;
        }
    }
}
