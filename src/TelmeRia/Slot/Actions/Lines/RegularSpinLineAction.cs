/*
 * Shows a regular spin's win lines one after another. Build plays the win sound once, then queues
 * a single-line blink for each win line in the order given. Lines that hold a wild use the sound
 * variant, which plays the sound again around that line's blink. Each line's item holds its own
 * polyline and icons, decoded from icon indexes into reel and row using the visible reels.
 * GetDrawId is the one place that reads a symbol, so HasWild and GetAnimationItem agree for any
 * override.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Sounds;

namespace TelmeRia.Slot.Actions.Lines
{
    /// <summary>
    /// Shows the win lines of a regular spin: the win sound plays, then each win line is shown in
    /// turn (see SingleLineBlinkAction), with its sound when it holds a wild. No win lines, no action.
    /// </summary>
    public class RegularSpinLineAction : BaseAction
    {
        protected readonly IReelEngine Engine;
        protected readonly List<List<int>> ViewReels;
        protected readonly IEnumerable<Line> WinLines;
        protected readonly ILineModel LineModel;
        protected readonly IReelsLinesObject LineRenderer;
        protected readonly ISpinConfig Config;
        protected readonly string Animation;
        /// <summary>
        /// Wild symbol ids. A line holding one gets the sound blink, and the list is passed on as
        /// its wild icons.
        /// </summary>
        protected readonly List<int> _wildIndexes;
        protected readonly List<int> _bonusIndexes;
        protected readonly List<int> _scatterIndexes;
        protected readonly ISoundPlayerWrapper _sound;

        public RegularSpinLineAction(IReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer,
                                     ISpinConfig config, string animation, List<int> wildIndexes, List<int> bonusIndexes, List<int> scatterIndexes, ISoundPlayerWrapper sound)
        {
            Engine = engine;
            ViewReels = viewReels;
            WinLines = winLines;
            LineModel = lineModel;
            LineRenderer = lineRenderer;
            Config = config;
            Animation = animation;
            // Null id lists become empty, so HasWild is then false for every line and every line
            // blinks without its own sound.
            _wildIndexes = wildIndexes ?? new List<int>();
            _bonusIndexes = bonusIndexes ?? new List<int>();
            _scatterIndexes = scatterIndexes ?? new List<int>();
            _sound = sound;
        }

        protected override AbstractIntervalAction Build()
        {
            // The win lines are materialised once, so the count check and the loop see the same
            // lines. Null becomes an empty list.
            List<Line> lines = WinLines?.ToList() ?? new List<Line>();
            if (lines.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }

            // SeriesAction runs the parts in turn: the win sound first, then one line after the
            // next.
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction> { new PlaySoundAction(_sound) };
            foreach (Line line in lines)
            {
                // Example: with wild id 10, a line whose icons show symbols 3, 10 and 5 takes the
                // sound variant, and a line with 3, 4 and 5 does not.
                actions.Add(HasWild(line) ? GetSingleLineWithSoundAction(line) : GetSingleLineWithoutSoundAction(line));
            }
            return new SeriesAction(actions);
        }

        protected virtual AbstractIntervalAction GetSingleLineWithoutSoundAction(Line line)
        {
            // The whole WinLines sequence is passed on, but only this line's item is drawn and
            // animated.
            return new SingleLineBlinkAction(Engine, WinLines, LineModel, LineRenderer, Config, Animation, GetAnimationItem(line));
        }

        protected virtual AbstractIntervalAction GetSingleLineWithSoundAction(Line line)
        {
            // The same sound player that opened the series is started again and stopped around
            // this line's blink.
            return new SingleLineSoundBlinkAction(Engine, WinLines, GetAnimationItem(line), _wildIndexes, _sound, LineModel, LineRenderer, Config, Animation);
        }

        /// <summary>
        /// The line's own polyline (line ids are 1-based; 0, a scatter win, draws none) and its icons;
        /// an icon index is row * reel count + reel.
        /// </summary>
        protected virtual AnimationLinesDataItem GetAnimationItem(Line line)
        {
            AnimationLinesDataItem item = new AnimationLinesDataItem();
            if (line.LineIndex != 0)
            {
                item.LinesBatch.Add(LineModel.GetLine(line.LineIndex - 1));
            }
            foreach (int value in line.IconsIndexes)
            {
                // With 5 reels, index 7 is reel 7 % 5 = 2 and row 7 / 5 = 1.
                int reel = value % ViewReels.Count;
                int row = value / ViewReels.Count;
                item.IconsBatch.Add(new IconIndex(reel, row, GetDrawId(reel, row)));
            }
            return item;
        }

        /// <summary>
        /// lineIndex is a row on the visible reels. This is the only symbol lookup, so an override
        /// changes both the wild test and the icons' draw ids.
        /// </summary>
        protected virtual int GetDrawId(int reelIndex, int lineIndex)
        {
            return ViewReels[reelIndex][lineIndex];
        }

        protected bool HasWild(Line line)
        {
            // Decodes each index the same way as GetAnimationItem and stops at the first wild
            // found.
            return line.IconsIndexes.Any(value => _wildIndexes.Contains(GetDrawId(value % ViewReels.Count, value / ViewReels.Count)));
        }
    }
}
