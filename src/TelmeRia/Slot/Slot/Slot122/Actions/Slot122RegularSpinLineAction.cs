/*
 * Shows the wins of a regular spin as one timed action built from per-engine data. Each per-engine
 * list is indexed by the engine's position in _engines, so all the lists must match that order and
 * have at least that many entries. Icon values are read from _viewReels through flat icon indexes.
 * Build is the only entry point, and the other helpers all work from the shared per-engine fields.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Sounds;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot122.Actions
{
    /// <summary>
    /// The win lines of a regular spin on every active engine: the win sound plays while all lines
    /// blink together, then each line that is not a bonus or scatter win is shown in turn (with its
    /// sound when it holds a wild). No win lines on any engine, no action.
    /// </summary>
    internal class Slot122RegularSpinLineAction : BaseAction
    {
        protected readonly IList<ReelEngine> _engines;
        /// <summary>
        /// Per engine, the outer list holds the reels and each inner list holds that reel's rows,
        /// so GetIcon reads the list as [reel][row].
        /// </summary>
        protected readonly List<List<int>>[] _viewReels;
        protected readonly List<Line>[] _winLines;
        protected readonly IList<ILineModel> _lineModels;
        protected readonly IList<IReelsLinesObject> _lineRenderers;
        protected readonly IList<ISpinConfig> _configs;
        protected readonly string _animation;
        protected readonly IList<List<int>> _wildIndexes;
        protected readonly IList<List<int>> _bonusIndexes;
        protected readonly IList<List<int>> _scatterIndexes;
        protected readonly ISoundPlayerWrapper _winSound;

        public Slot122RegularSpinLineAction(IList<ReelEngine> engines, List<List<int>>[] viewReels, List<Line>[] winLines,
            IList<ILineModel> lineModels, IList<IReelsLinesObject> lineRenderers, IList<ISpinConfig> configs, string animation,
            IList<List<int>> wildIndexes, IList<List<int>> bonusIndexes, IList<List<int>> scatterIndexes,
            ISoundPlayerWrapper winSound)
        {
            _engines = engines;
            _viewReels = viewReels;
            _winLines = winLines;
            _lineModels = lineModels;
            _lineRenderers = lineRenderers;
            _configs = configs;
            _animation = animation;
            _wildIndexes = wildIndexes;
            _bonusIndexes = bonusIndexes;
            _scatterIndexes = scatterIndexes;
            _winSound = winSound;
        }

        protected override AbstractIntervalAction Build()
        {
            // The check covers every engine, active or not, so a win on an inactive engine still
            // lets the build go ahead.
            if (CheckWinLinesCondition()) return new EmptyIntervalAction(0);

            // In a series these run in order, so the sound stops when the combined blink ends and
            // before the single lines start.
            var actions = new List<AbstractIntervalAction>
            {
                new PlaySoundAction(_winSound), AllLineBlinkAction(), new StopSoundAction(_winSound)
            };
            for (var i = 0; i < _engines.Count; i++)
            {
                // The same filter as AllLineBlinkAction, so the single-line steps cover the same
                // engines that blinked together.
                if (!_engines[i].Active || _winLines[i] == null) continue;

                // Where runs inside this iteration, so the captured i is always the current
                // engine.
                foreach (var line in _winLines[i].Where(line => !IsBonusOrScatterWinLine(line, i)))
                {
                    actions.Add(HasWild(line, i) ? GetSingleLineWithSoundAction(line, i) : GetSingleLineWithoutSoundAction(line, i));
                }
            }

            return new SeriesAction(actions);
        }

        /// <summary>
        /// True when no engine has a win line.
        /// </summary>
        protected virtual bool CheckWinLinesCondition()
        {
            // All over an empty array is true. For example, {null, []} gives true and nothing is
            // shown, while {null, [line]} gives false.
            return _winLines.All(lines => lines == null || lines.Count == 0);
        }

        /// <summary>
        /// The drawn win lines of every active engine blink at once.
        /// </summary>
        protected AbstractIntervalAction AllLineBlinkAction()
        {
            var actions = Enumerable.Range(0, _engines.Count)
                .Where(i => _engines[i].Active && _winLines[i] != null)
                .Select(i => (AbstractIntervalAction)new AllLinesBlinkAction(_engines[i],
                    _winLines[i].Where(line => line.LineIndex != 0).Select(line => _lineModels[i].GetLine(line.LineIndex - 1)).ToList(),
                    _lineRenderers[i], _configs[i]))
                .ToList();
            // Each engine's blink is one branch, so every engine blinks at the same time.
            return new ParallelInterval(actions);
        }

        protected AbstractIntervalAction GetSingleLineWithSoundAction(Line line, int engineIndex)
        {
            // The engine's whole win list goes along with the item built for this single line.
            return new SingleLineSoundBlinkAction(_engines[engineIndex], _winLines[engineIndex], GetAnimationItem(line, engineIndex),
                _wildIndexes[engineIndex], _winSound, _lineModels[engineIndex], _lineRenderers[engineIndex], _configs[engineIndex], _animation);
        }

        protected AbstractIntervalAction GetSingleLineWithoutSoundAction(Line line, int engineIndex)
        {
            return new SingleLineBlinkAction(_engines[engineIndex], _winLines[engineIndex], _lineModels[engineIndex],
                _lineRenderers[engineIndex], _configs[engineIndex], _animation, GetAnimationItem(line, engineIndex));
        }

        /// <summary>
        /// A win whose icons are all bonus or scatter icons of the engine.
        /// </summary>
        protected bool IsBonusOrScatterWinLine(Line line, int engineIndex)
        {
            // All over an empty IconsIndexes is true, so a line with no icons counts as bonus or
            // scatter and is skipped.
            return line.IconsIndexes.All(index =>
            {
                var icon = GetIcon(index, engineIndex);
                return _bonusIndexes[engineIndex].Contains(icon) || _scatterIndexes[engineIndex].Contains(icon);
            });
        }

        /// <summary>
        /// The line's own polyline (line ids are 1-based; 0, a scatter win, draws none) and its icons;
        /// an icon index is row * reel count + reel.
        /// </summary>
        private AnimationLinesDataItem GetAnimationItem(Line line, int engineIndex)
        {
            var item = new AnimationLinesDataItem();
            if (line.LineIndex != 0)
            {
                item.LinesBatch.Add(_lineModels[engineIndex].GetLine(line.LineIndex - 1));
            }

            // This counts reels, not rows, because flat indexes run across a row first. With 5
            // reels, index 7 is reel 2, row 1.
            var reelCount = _viewReels[engineIndex].Count;
            foreach (var index in line.IconsIndexes)
            {
                item.IconsBatch.Add(new IconIndex(index % reelCount, index / reelCount, GetIcon(index, engineIndex)));
            }

            return item;
        }

        private bool HasWild(Line line, int engineIndex)
        {
            // Any is true as soon as one of the line's icons is in the engine's wild list.
            return line.IconsIndexes.Any(index => _wildIndexes[engineIndex].Contains(GetIcon(index, engineIndex)));
        }

        private int GetIcon(int index, int engineIndex)
        {
            var reelCount = _viewReels[engineIndex].Count;
            // With 5 reels, index 13 reads _viewReels[3][2], which is reel 3, row 2.
            return _viewReels[engineIndex][index % reelCount][index / reelCount];
        }
    }
}
