/*
 * Builds the timed action plans that animate winning lines for regular spins, free spins and
 * scatter wins, and plays the special wild animation alongside the line highlights. Every public
 * builder follows the same path. It turns win lines into line data, then asks GetWildsAnimation
 * for the wild animation and the blink duration that goes with it. It then runs that wild
 * animation in parallel with the line highlight and sound actions. Wild detection and the wild
 * animation share one list of trigger icons, built once in the constructor.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Coloring;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.SlotCommon.Slot49;
using Monosyne;
using Monosyne.Actions.Interval;
using ReelsEngine;
using System.Collections.Generic;
using System.Linq;


namespace TelmeRia.Slot.Slot.Slot79
{
    internal class RhinoActionPlanBuilder : NWaysActionPlanBuilder
    {
        /// <summary>
        /// Wild icon indexes unioned with RHINO_ICONS. Union drops duplicates, so an index in both
        /// sources appears once. ContainsWilds and the wild animation builder both read this list.
        /// </summary>
        private readonly List<int> _triggeredIcons;

        private readonly RhinoWildAnimationBuilder _animationBuilder;

        /// <summary>
        /// Create instance of <see cref="RhinoActionPlanBuilder"/> class.
        /// </summary>
        /// <param name="engine">Game reel engine.</param>
        /// <param name="animationName">Name of animation for line.</param>
        /// <param name="anticipatorActivator">Icons animation anticipator.</param>
        /// <param name="wildActivator">Icons wild animation activator.</param>
        /// <param name="featureActivator">Icons Feature animation activator.</param>
        /// <param name="wildIcons">Wild icons index.</param>
        /// <param name="wildEnumerator">Wild icons enumerator.</param>
        public RhinoActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
                                      string animationName, IList<IReelAnimationActivator> anticipatorActivator,
                                      IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator,
                                      List<IconDescr> wildIcons, IWildEnumerator wildEnumerator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator, new List<int>())
        {
            // WildIcons is read only after the base constructor has run, because it is set from
            // the wildIcons argument passed to base.
            _triggeredIcons = WildIcons.Select(w => w.IconIndex).Union(RhinoConstants.RHINO_ICONS).ToList();
            _animationBuilder = new RhinoWildAnimationBuilder(_triggeredIcons, engine);
        }

        /// <inheritdoc />
        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // One data item per line, unlike the free spins and scatter builders, which put all
            // lines into the data.
            var linesData = CreateAnimationSingleLinesData(winLines, viewReels);
            // Must run before the line actions are built, because it produces the blinkDuration
            // they use.
            var wildsAnimation = GetWildsAnimation(winLines, viewReels, config, out var blinkDuration);
            
            var lineActions = ActionPlans.Line.StartLineAnimations(Engine, lineRenderer, linesData, animationName, blinkDuration, config.BlinkIterations,
                                                                   WildIcons, WildEnumerator, viewReels, wildActivator);

            // Only the visual part sits inside the RepeatInterval. The line sound starts alongside
            // it, outside the repeat.
            return new ParallelInterval
            (
                new RepeatInterval(new ParallelInterval(wildsAnimation, lineActions)),
                ActionPlans.Sounds.StartLineSound(Engine, linesData, animationName, blinkDuration, config.BlinkIterations,
                                                  sounds, WildIcons, WildEnumerator, viewReels, wildActivator)
            );
        }

        /// <inheritdoc />
        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // With no winning lines there is nothing to animate, so the plan is only the
            // configured no-win pause.
            if (winLines.Count == 0)
            {
                return ActionPlans.Delay(config.NoWinDelay);
            }

            var linesData = CreateAnimationAllLinesData(winLines, viewReels);
            var wildsAnimation = GetWildsAnimation(winLines, viewReels, config, out var blinkDuration);

            var lineActions = ActionPlans.Line.StartLineAnimations(Engine, lineRenderer, linesData, animationName, blinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator);
            // The steps run in sequence: the win sound starts, the wild and line visuals play
            // together, then the win sound stops once they finish.
            var actions = new List<AbstractIntervalAction>();

            actions.Add(ActionPlans.Sounds.Play(sounds.GetWinSound()));
            actions.Add(new ParallelInterval(wildsAnimation, lineActions));
            actions.Add(ActionPlans.Sounds.Stop(sounds.GetWinSound()));

            return new SequenceInterval(actions);
        }

        /// <inheritdoc />
        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config,
                                                                         IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            // With one line or none, a single empty item takes the place of the all-lines data.
            // The line-0 item added below is then the only one carrying content.
            var linesData = winLines.Count > 1
                            ? CreateAnimationAllLinesData(winLines, viewReels)
                            : new AnimationLinesData { new AnimationLinesDataItem() };

            // Picks the line whose LineIndex is 0 and highlights all of its symbols below.
            var line = winLines.First(l => l.LineIndex == 0);
            var data = new AnimationLinesDataItem();

            if (line != null)
            {
                foreach (var symbolIndex in line.IconsIndexes)
                {
                    // Each symbol on the line gets a yellow boundary taken from the line model.
                    data.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(symbolIndex).Line));
                    // A flat symbol index is split into reel (index % reelCount) and row (index /
                    // reelCount). With reelCount 5, index 7 gives reel 2, row 1, and the icon id
                    // is read from viewReels[2][1].
                    data.IconsBatch.Add(new IconIndex(symbolIndex % reelCount, symbolIndex / reelCount,
                                                      viewReels[symbolIndex % reelCount][symbolIndex / reelCount], true));
                }
            }

            linesData.Add(data);

            var wildsAnimation = GetWildsAnimation(winLines, viewReels, config, out var blinkDuration);

            // Stopping the start-spin sound, the visuals and the line sound all begin together.
            return new ParallelInterval
            (
                ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()),
                new ParallelInterval
                (
                    wildsAnimation,
                    ActionPlans.Line.StartLineAnimations(Engine, lineRenderer, linesData, animationName, blinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator)
                ),
                ActionPlans.Sounds.StartLineSound(Engine, linesData, animationName,
                                                  blinkDuration, config.BlinkIterations,
                                                  sounds, WildIcons, WildEnumerator, viewReels, wildActivator)
            );
        }

        /// <summary>
        /// Returns the wild animation and derives the blink duration from it. When a trigger icon
        /// is on a win line, half the wild animation's length is spread over the blink iterations.
        /// For example, 2000 ms and 4 iterations give 2000 / 2 / 4 = 250. Otherwise the result is
        /// an empty action and the configured BlinkDuration.
        /// </summary>
        private AbstractIntervalAction GetWildsAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, out float blinkDuration)
        {
            var containsWilds = ContainsWilds(winLines, viewReels);
            var wildsAnimation = containsWilds ? _animationBuilder.Build(winLines, viewReels) : new EmptyIntervalAction(0);

            blinkDuration = containsWilds ? (wildsAnimation.DurationInMilliseconds / 2) / config.BlinkIterations : config.BlinkDuration;
            
            return wildsAnimation;
        }

        /// <summary>
        /// True as soon as any position on any winning line shows an icon from _triggeredIcons.
        /// Empty winLines yields false.
        /// </summary>
        private bool ContainsWilds(List<Line> winLines, List<List<int>> viewReels)
        {
            foreach (var line in winLines)
            {
                foreach (int i in line.IconsIndexes)
                {
                    // Flat index to reel and row, the same mapping used in
                    // BuildScatterLineAnimation.
                    var x = i % reelCount;
                    var y = i / reelCount;

                    if (_triggeredIcons.Contains(viewReels[x][y]))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Maps every variant index of the wild, rhino and bonus groups to its group's origin
        /// index, so all variants share the origin icon's boundary color. For example, 17 becomes
        /// ORIGIN_RHINO_ICON_INDEX (3), and 14 becomes ORIGIN_WILD_ICON_INDEX (2). Any other index
        /// is passed through unchanged.
        /// </summary>
        protected override Color GetBoundColor(int index)
        {
            if (RhinoConstants.WILD_ICONS.Contains(index))
            {
                index = RhinoConstants.ORIGIN_WILD_ICON_INDEX;
            }
            else if (RhinoConstants.RHINO_ICONS.Contains(index))
            {
                index = RhinoConstants.ORIGIN_RHINO_ICON_INDEX;
            }
            else if (RhinoConstants.BONUS_ICONS.Contains(index))
            {
                index = RhinoConstants.ORIGIN_BONUS_ICON_INDEX;
            }

            return base.GetBoundColor(index);
        }
    }
}
