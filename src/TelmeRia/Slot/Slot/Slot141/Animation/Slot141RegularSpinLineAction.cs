/*
 * Plays the regular-spin win-line presentation across several reel engines, leaving out bonus and
 * scatter lines. Build first shows all wins together with the win sound and clears the lines, then
 * shows each paying line of every active engine with its sound. After that, a second sequence
 * loops indefinitely: the all-lines blink, the clear, and each line without sound. Both sequences
 * are skippable.
 */
using System.Linq;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Slot.Slot122.Actions;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext.Actions;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot141.Animation
{
    internal class Slot141RegularSpinLineAction : Slot122RegularSpinLineAction
    {
        public Slot141RegularSpinLineAction(IList<ReelEngine> engines
            , List<List<int>>[] viewReels
            , List<Line>[] winLines
            , IList<ILineModel> lineModels
            , IList<IReelsLinesObject> lineRenderers
            , IList<ISpinConfig> configs
            , string animation
            , IList<List<int>> wildIndexes
            , IList<List<int>> bonusIndexes
            , IList<List<int>> scatterIndexes
            , ISoundPlayerWrapper winSound) :
            base(engines, viewReels, winLines, lineModels, lineRenderers, configs, animation, wildIndexes, bonusIndexes,
                scatterIndexes, winSound)
        {
        }

        protected override AbstractIntervalAction Build()
        {
            // Nothing plays when no engine has a paying line, including when there are no engines
            // at all, since All over an empty range is true.
            if (CheckWinLinesCondition()) return new EmptyIntervalAction();

            // The same action instance is placed in both sequences below.
            var allWinLinesAction = AllLineBlinkAction();

            var clearLinesActions = new List<AbstractIntervalAction>();
            for (var i = 0; i < _engines.Count; i++)
            {
                // Inactive engines get no clear action.
                if (!_engines[i].Active) continue;

                clearLinesActions.Add(new ClearLinesAction(_lineRenderers[i]));
            }

            var clearAllLinesAction = new ParallelInterval(clearLinesActions);
            var allActionsSeries = new List<AbstractIntervalAction>
            {
                new PlaySoundAction(_winSound)
                , allWinLinesAction
                , clearAllLinesAction
                , new StopSoundAction(_winSound),
            };
            var singleLinesPlay = new List<AbstractIntervalAction>
            {
                allWinLinesAction
                , clearAllLinesAction,
            };
            for (var i = 0; i < _engines.Count; i++)
            {
                if (!_engines[i].Active) continue;
                // Bonus and scatter win lines get no single-line step.
                foreach (var line in _winLines[i]
                    .Where(line => !IsBonusOrScatterWinLine(line, i)))
                {
                    allActionsSeries.Add(GetSingleLineWithSoundAction(line, i));
                    singleLinesPlay.Add(GetSingleLineWithoutSoundAction(line, i));
                }
            }

            // The first series plays once; the second is wrapped in RepeatInterval and loops.
            return new SeriesAction(
                new SkippableSeriesAction(allActionsSeries),
                new RepeatInterval(new SkippableSeriesAction(singleLinesPlay))
            );
        }

        protected override bool CheckWinLinesCondition()
        {
            // Checks every engine, active or not, and returns true only if none of them has a
            // paying line.
            return Enumerable.Range(0, _engines.Count).All(IsNoWinLines);
        }

        private bool IsNoWinLines(int engineIndex)
        {
            // && binds tighter than ||, so an engine counts as empty when its list is null, is
            // empty, or holds exactly one line that is a bonus or scatter line; for example
            // [scatter] counts as empty but [scatter, regular] does not.
            return _winLines[engineIndex] == null || _winLines[engineIndex].Count == 0 ||
                   _winLines[engineIndex].Count == 1 &&
                   IsBonusOrScatterWinLine(_winLines[engineIndex][0], engineIndex);
        }
    }
}
