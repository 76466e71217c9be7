/*
 * Plays one win line in a fixed order. The line's polylines are added to the renderer, then every
 * animated icon of the item starts its animation. After that the lines blink, the same icons stop,
 * and the renderer's lines are cleared. The blink is a virtual step, so subclasses can wrap it
 * without changing the rest of the order. Icons are looked up on the engine when each step runs,
 * not when the action is built.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;

namespace TelmeRia.Slot.Actions.Lines
{
    /// <summary>
    /// Shows one win line: draws its lines, plays the animation on its animated icons while the
    /// lines blink (BlinkIterations fades of BlinkDuration), then stops the icons and takes the
    /// lines down. The icons play singleAnimName when one is given, else animation.
    /// </summary>
    public class SingleLineBlinkAction : BaseAction
    {
        protected readonly IReelEngine Engine;
        protected readonly IEnumerable<Line> WinLines;
        protected readonly ILineModel LineModel;
        protected readonly IReelsLinesObject LineRenderer;
        protected readonly ISpinConfig Config;
        protected readonly string Animation;
        protected readonly AnimationLinesDataItem AnimationData;
        /// <summary>
        /// Name used for both starting and stopping the icons. It never stays null, because the
        /// constructor falls back to animation.
        /// </summary>
        protected readonly string _singleAnimName;

        public SingleLineBlinkAction(IReelEngine engine, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config,
                                     string animation, AnimationLinesDataItem animationData, string singleAnimName = null)
        {
            Engine = engine;
            WinLines = winLines;
            LineModel = lineModel;
            LineRenderer = lineRenderer;
            Config = config;
            Animation = animation;
            AnimationData = animationData;
            _singleAnimName = singleAnimName ?? animation;
        }

        protected override AbstractIntervalAction Build()
        {
            // Only icons with IsAnimated set are started. The list is materialised so that the
            // start and stop steps cover exactly the same icons.
            List<IconIndex> icons = AnimationData.IconsBatch.Where(icon => icon.IsAnimated).ToList();
            // The stop step mirrors the start step, so no icon is left animating once the lines
            // are cleared.
            return new SeriesAction(ActionPlans.Line.AddLinesToDraw(LineRenderer, AnimationData.LinesBatch),
                                    new SeriesAction(icons.Select(icon => StartAnimationOnIcon(icon.Reel, icon.Line))),
                                    GetBlinkAction(),
                                    new SeriesAction(icons.Select(icon => StopAnimationOnIcon(icon.Reel, icon.Line))),
                                    ActionPlans.Line.ClearLines(LineRenderer));
        }

        /// <summary>
        /// Hook for subclasses. SingleLineSoundBlinkAction wraps this blink in its sound.
        /// </summary>
        protected virtual AbstractIntervalAction GetBlinkAction()
        {
            return ActionPlans.Line.Blink(LineRenderer, Config.BlinkDuration, Config.BlinkIterations);
        }

        protected virtual AbstractIntervalAction StartAnimationOnIcon(int reelIndex, int lineIndex)
        {
            // GetStopedEntity is inside the lambda, so it runs when the step executes and returns
            // the entity stopped at that moment.
            return new FuncIntervalAction(() => Engine.StartAnimation(Engine.GetStopedEntity(reelIndex, lineIndex), _singleAnimName));
        }

        protected virtual AbstractIntervalAction StopAnimationOnIcon(int reelIndex, int lineIndex)
        {
            // Stops with the same name used to start, so the calls pair up.
            return new FuncIntervalAction(() => Engine.StopAnimation(Engine.GetStopedEntity(reelIndex, lineIndex), _singleAnimName));
        }
    }
}
