/*
 * Extends the base bonus line action with extra win lines: one for each bonus icon that appears
 * exactly three times on the visible grid. The base constructor sets WinLines first, and this
 * constructor then replaces them with the original lines followed by the extra ones.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using ReelsEngine.V2ToV3Migration;
using Line = TelmeRia.Core.ReelNetAPI.Line;

namespace TelmeRia.Slot.Slot.Slot277.Animations
{
    internal class Slot277BonusLineAction : BonusLineAction
    {
        /// <summary>
        /// An exact count is required, so an icon found two or four times adds no line.
        /// </summary>
        private const int IconsCountToWin = 3;

        public Slot277BonusLineAction(ReelEngine engine,
            List<List<int>> viewReels,
            IEnumerable<Line> winLines,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            ISpinConfig config,
            string animation,
            ISoundPlayerWrapper winSound,
            List<int> bonusIcons) : base(engine, viewReels, winLines, lineModel, lineRenderer, config,
            animation, winSound, bonusIcons)
        {
            WinLines = GetBonusWinLines();
        }

        private Line[] GetBonusWinLines()
        {
            // The lines already set by the base constructor are copied first, so the bonus lines
            // come after them.
            var lines = new List<Line>(WinLines);
            lines.AddRange(GetBonusWinLine());
            return lines.ToArray();
        }

        private IEnumerable<Line> GetBonusWinLine()
        {
            var line = new List<Line>();
            foreach (var icon in _bonusIcons)
            {
                // Each extra line uses LineIndex 0 and collects its positions below.
                var bonusWinLine = new Line
                {
                    LineIndex = 0,
                    IconsIndexes = new List<int>()
                };

                ViewReels.For((list, i, j) =>
                {
                    if (list[i][j] == icon)
                    {
                        // The position is encoded as i + j * 5 with a fixed stride of 5; for
                        // example i = 2, j = 1 gives 7.
                        bonusWinLine.IconsIndexes.Add(i + j * 5);
                    }
                });

                if (bonusWinLine.IconsIndexes.Count == IconsCountToWin)
                {
                    line.Add(bonusWinLine);
                }
            }

            return line;
        }
    }
}
