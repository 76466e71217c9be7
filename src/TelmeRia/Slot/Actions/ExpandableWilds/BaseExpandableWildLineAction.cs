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
using TelmeRia.Slot.SlotCommon.Slot94;

namespace TelmeRia.Slot.Actions.ExpandableWilds
{
    /// <summary>
    /// The win lines of a slot whose wilds expand over their reels: the reels to expand are found
    /// from the view reels and win lines when the action is made; the wilds expand (see
    /// IExpandableWildOperations), the lines are shown, then the wilds stop. Icons on an expanded
    /// reel are not animated themselves: the wild activator plays over them.
    /// </summary>
    public abstract class BaseExpandableWildLineAction : BaseAction
    {
        protected readonly ReelEngine Engine;
        protected readonly List<List<int>> ViewReels;
        protected readonly Line[] WinLines;
        protected readonly ILineModel LineModel;
        protected readonly IReelsLinesObject LineRenderer;
        protected readonly ISpinConfig Config;
        protected readonly string Animation;
        protected readonly List<int> WildIcons;
        protected readonly ISoundPlayerWrapper WinSound;
        protected readonly IWildEnumerator WildEnumerator;
        protected readonly IReelAnimationActivator WildActivator;
        protected readonly IExpandableWildOperations WildOperations;
        protected readonly List<int> WildReels;

        /// <summary>
        /// The wilds the activator plays now, to be stopped at the end.
        /// </summary>
        protected List<ReelActivatorParameters> ReelActivatorParameters = new List<ReelActivatorParameters>();

        protected BaseExpandableWildLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
                                               IReelsLinesObject lineRenderer, ISpinConfig config, string animation, List<int> wildIcons,
                                               ISoundPlayerWrapper winSound, IWildEnumerator wildEnumerator, IReelAnimationActivator wildActivator,
                                               IExpandableWildOperations wildOperations)
        {
            Engine = engine;
            ViewReels = viewReels;
            WinLines = winLines?.ToArray() ?? new Line[0];
            LineModel = lineModel;
            LineRenderer = lineRenderer;
            Config = config;
            Animation = animation;
            WildIcons = wildIcons ?? new List<int>();
            WinSound = winSound;
            WildEnumerator = wildEnumerator;
            WildActivator = wildActivator;
            WildOperations = wildOperations;
            WildReels = wildOperations.GetExpandableWildReels(viewReels, WinLines, WildIcons, wildEnumerator);
        }

        protected int ReelCount => ViewReels.Count;

        /// <summary>
        /// The wilds expand, linesAction runs, then the wilds stop.
        /// </summary>
        protected AbstractIntervalAction WithExpandedWilds(AbstractIntervalAction linesAction)
        {
            var expand = WildOperations.ExpandWildAction(ViewReels, WildIcons, WildEnumerator, WildActivator, WildReels);
            ReelActivatorParameters = expand.Item1;
            return new SeriesAction(expand.Item2, linesAction, new LazyAction(() => WildOperations.GetStopWildAction(WildActivator, ReelActivatorParameters)));
        }

        /// <summary>
        /// The drawn win lines; a win with line index 0 (scatter, bonus) draws none.
        /// </summary>
        protected virtual List<ColoringLine> GetColoringLines()
        {
            return WinLines.Where(line => line.LineIndex != 0).Select(line => LineModel.GetLine(line.LineIndex - 1)).ToList();
        }

        /// <summary>
        /// All the given lines blink together.
        /// </summary>
        protected virtual AbstractIntervalAction AllLineBlinkAction(List<ColoringLine> lines)
        {
            return new SeriesAction(ActionPlans.Line.AddLinesToDraw(LineRenderer, lines),
                                    ActionPlans.Line.Blink(LineRenderer, Config.BlinkDuration, Config.BlinkIterations),
                                    ActionPlans.Line.ClearLines(LineRenderer));
        }

        /// <summary>
        /// All win lines together: blinking when fade, else shown still for as long as the blink.
        /// </summary>
        protected virtual AbstractIntervalAction AllLineBlinkAction(bool fade)
        {
            if (fade)
            {
                return AllLineBlinkAction(GetColoringLines());
            }
            return new SeriesAction(ActionPlans.Line.AddLinesToDraw(LineRenderer, GetColoringLines()),
                                    new DelayAction(Config.BlinkDuration * Config.BlinkIterations),
                                    ActionPlans.Line.ClearLines(LineRenderer));
        }

        /// <summary>
        /// The line's polyline and its icons (an icon index is row * reel count + reel); icons on an
        /// expanded reel are not animated and are drawn as wildIconIndex when one is given.
        /// </summary>
        protected virtual AnimationLinesDataItem CreateAnimationItem(Line winLine, int wildIconIndex = -1)
        {
            var item = new AnimationLinesDataItem();
            if (winLine.LineIndex != 0)
            {
                item.LinesBatch.Add(LineModel.GetLine(winLine.LineIndex - 1));
            }
            foreach (var index in winLine.IconsIndexes)
            {
                var reel = index % ReelCount;
                var row = index / ReelCount;
                if (WildOperations.IsExpandableWild(WildReels, reel))
                {
                    item.IconsBatch.Add(new IconIndex(reel, row, wildIconIndex >= 0 ? wildIconIndex : ViewReels[reel][row], false));
                }
                else
                {
                    item.IconsBatch.Add(new IconIndex(reel, row, ViewReels[reel][row]));
                }
            }
            return item;
        }

        protected virtual AbstractIntervalAction GetSingleLineWithoutSoundAction(Line line)
        {
            return new SingleLineBlinkAction(Engine, WinLines, LineModel, LineRenderer, Config, Animation, CreateAnimationItem(line));
        }

        protected virtual AbstractIntervalAction GetSingleLineWithSoundAction(Line line)
        {
            return new SingleLineSoundBlinkAction(Engine, WinLines, CreateAnimationItem(line), WildIcons, WinSound, LineModel, LineRenderer, Config, Animation);
        }

        /// <summary>
        /// lineAction shows one line while the expanded wilds of the reels it crosses cycle (the wilds
        /// played before stop, see IExpandableWildOperations.UpdateWildAction); worked out when the
        /// line comes up, so each line takes over the wilds of the one before.
        /// </summary>
        protected AbstractIntervalAction CollectLineAction(Line line, AbstractIntervalAction lineAction)
        {
            return new SeriesAction(new LazyAction(() =>
            {
                var update = WildOperations.UpdateWildAction(ReelActivatorParameters, ViewReels, line, WildIcons, WildEnumerator, WildActivator, WildReels, ReelCount);
                ReelActivatorParameters = update.Item1;
                return update.Item2;
            }), lineAction);
        }

        protected bool HasWild(Line line)
        {
            return line.IconsIndexes.Any(index => WildIcons.Contains(ViewReels[index % ReelCount][index / ReelCount]));
        }
    }
}
