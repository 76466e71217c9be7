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
    /// The win lines of a regular spin with expandable wilds: the wilds expand, the win sound plays
    /// with all lines together, then each line that is not a bonus or scatter win is shown in turn
    /// (with its sound when it holds a wild), and the wilds stop. No win lines, no action.
    /// </summary>
    public class RegularSpinExpandableWildLineAction : BaseExpandableWildLineAction
    {
        protected readonly List<int> _wildIndexes;
        protected readonly List<int> _bonusIndexes;
        protected readonly List<int> _scatterIndexes;

        public RegularSpinExpandableWildLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
                                                   IReelsLinesObject lineRenderer, ISpinConfig config, string animation, List<int> wildIndexes,
                                                   List<int> bonusIndexes, List<int> scatterIndexes, ISoundPlayerWrapper sound,
                                                   IWildEnumerator wildEnumerator, IReelAnimationActivator wildActivator, IExpandableWildOperations wildOperations)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIndexes, sound, wildEnumerator, wildActivator, wildOperations)
        {
            _wildIndexes = WildIcons;
            _bonusIndexes = bonusIndexes ?? new List<int>();
            _scatterIndexes = scatterIndexes ?? new List<int>();
        }

        protected override AbstractIntervalAction Build()
        {
            if (WinLines.Length == 0)
            {
                return new EmptyIntervalAction(0);
            }

            var actions = new List<AbstractIntervalAction> { new PlaySoundAction(WinSound), AllLineBlinkAction(WildReels.Count == 0), new StopSoundAction(WinSound) };
            foreach (var line in WinLines.Where(line => !IsBonusOrScatterWinLine(line)))
            {
                actions.Add(HasWild(line) ? GetSingleLineWithSoundAction(line) : GetSingleLineWithoutSoundAction(line));
            }
            return WithExpandedWilds(new SeriesAction(actions));
        }

        /// <summary>
        /// A win whose icons are all bonus or scatter icons.
        /// </summary>
        protected bool IsBonusOrScatterWinLine(Line line)
        {
            return line.IconsIndexes.All(index =>
            {
                var icon = ViewReels[index % ReelCount][index / ReelCount];
                return _bonusIndexes.Contains(icon) || _scatterIndexes.Contains(icon);
            });
        }
    }
}
