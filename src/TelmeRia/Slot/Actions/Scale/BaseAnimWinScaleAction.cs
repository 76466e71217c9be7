/*
 * Base for scale wins whose icons play an animation. CreateIconsScaleBlinkAction starts the
 * animation on every animated icon of the item, runs the inherited scale blink, and then stops the
 * same icons. Start and stop use the one Animation name, and each looks up its icon on the engine
 * only when the step runs.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Sounds;

namespace TelmeRia.Slot.Actions.Scale
{
    /// <summary>
    /// A scale win whose icons play the given animation: the icons start, the object pulses, then
    /// the icons stop.
    /// </summary>
    public abstract class BaseAnimWinScaleAction : BaseWinScaleAction
    {
        protected readonly string Animation;

        protected BaseAnimWinScaleAction(IReelEngine engine, List<Line> winLines, List<List<int>> viewReels, ISpinConfig config,
                                         ISoundPlayerWrapper winSound, string animation, GameComponent objectToScale)
            : base(engine, winLines, viewReels, config, winSound, objectToScale)
        {
            Animation = animation;
        }

        protected AbstractIntervalAction CreateIconsScaleBlinkAction(AnimationScaleDataItem animationData)
        {
            // Only IsAnimated icons take part. Materialising the list makes the start and stop
            // steps cover the same icons.
            var icons = animationData.IconsBatch.Where(icon => icon.IsAnimated).ToList();
            // The scale blink sits between the start and stop steps, so the icons play for exactly
            // its length.
            return new SeriesAction(new SeriesAction(icons.Select(icon => StartAnimationOnIcon(icon.Reel, icon.Line))),
                                    CreateScaleBlinkAction(),
                                    new SeriesAction(icons.Select(icon => StopAnimationOnIcon(icon.Reel, icon.Line))));
        }

        protected virtual AbstractIntervalAction StartAnimationOnIcon(int reelIndex, int lineIndex)
        {
            // The lambda defers GetStopedEntity until the step runs.
            return new FuncIntervalAction(() => Engine.StartAnimation(Engine.GetStopedEntity(reelIndex, lineIndex), Animation));
        }

        protected virtual AbstractIntervalAction StopAnimationOnIcon(int reelIndex, int lineIndex)
        {
            return new FuncIntervalAction(() => Engine.StopAnimation(Engine.GetStopedEntity(reelIndex, lineIndex), Animation));
        }
    }
}
