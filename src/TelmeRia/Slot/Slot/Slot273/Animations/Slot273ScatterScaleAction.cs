/*
 * Narrows the scatter scale animation to a single win line: the first line with index 0 that
 * covers at least one position whose drawn icon is a scatter icon.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Scale;
using Monosyne.Components;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot273.Animations
{
    internal class Slot273ScatterScaleAction : ScatterScaleAction
    {
        public Slot273ScatterScaleAction(IReelEngine engine, List<List<int>> viewReels, List<Line> winLines,
            ISpinConfig config, string animation,
            ISoundPlayerWrapper winLinesSound, ISoundPlayerWrapper spinSound, IEnumerable<int> scatterIcons, GameComponent objectToScale) : base(engine,
            viewReels, winLines, config, animation, winLinesSound, spinSound, scatterIcons, objectToScale)
        {
        }

        /// <summary>
        /// reelCount is not used; if no line matches, FirstOrDefault returns null to the base
        /// action. Each position is resolved to its icon through ViewReels.GetIndex.
        /// </summary>
        protected override Line GetScatterLine(int reelCount)
        {
            return WinLines
                .FirstOrDefault(p => p.LineIndex == 0 && p.IconsIndexes
                           .Any(i => ScatterIcons.Contains(ViewReels.GetIndex(i).DrawableIndex)));
        }
    }
}
