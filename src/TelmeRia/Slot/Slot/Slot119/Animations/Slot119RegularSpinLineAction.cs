using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Sounds;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext.Actions;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot119.Animations
{
    /// <summary>
    /// As Slot141's line action, for one engine: with the win sound all win lines blink together,
    /// then each line is shown on its own (with its sound when it holds a wild); after that the
    /// all-lines blink and the single lines repeat silently until skipped.
    /// </summary>
    internal class Slot119RegularSpinLineAction : RegularSpinLineAction
    {
        public Slot119RegularSpinLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines,
            ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, string animation,
            List<int> wildIndexes, List<int> bonusIndexes, List<int> scatterIndexes, ISoundPlayerWrapper sound)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIndexes, bonusIndexes,
                scatterIndexes, sound)
        {
        }

        protected override AbstractIntervalAction Build()
        {
            var lines = WinLines?.ToList() ?? new List<Line>();
            if (lines.Count == 0)
                return new EmptyIntervalAction(0);

            var firstPass = new List<AbstractIntervalAction> { new PlaySoundAction(_sound), AllLineBlinkAction(false) };
            var repeatedPass = new List<AbstractIntervalAction> { AllLineBlinkAction() };
            foreach (var line in lines)
            {
                firstPass.Add(HasWild(line) ? GetSingleLineWithSoundAction(line) : GetSingleLineWithoutSoundAction(line));
                repeatedPass.Add(GetSingleLineWithoutSoundAction(line));
            }

            return new SeriesAction(
                new SkippableSeriesAction(firstPass),
                new RepeatInterval(new SkippableSeriesAction(repeatedPass)));
        }

        /// <summary>
        /// Every drawn win line blinks at once; isRepeating is false on the first pass only.
        /// </summary>
        protected virtual AbstractIntervalAction AllLineBlinkAction(bool isRepeating = true)
        {
            var coloringLines = WinLines.Where(line => line.LineIndex != 0)
                .Select(line => LineModel.GetLine(line.LineIndex - 1));
            return new AllLinesBlinkAction(Engine, coloringLines, LineRenderer, Config);
        }
    }
}
