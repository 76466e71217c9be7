/*
 * Animates every winning icon in a batch and runs a scale-blink on the holder object. Icons on
 * wild reels are sent to the wild reel controller instead of being animated one by one. The built
 * sequence is one start step per animated icon in batch order, then the blink effect, then stop
 * steps for the non-wild icons.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Scale;
using TelmeRia.Slot.Slot.Slot276.Characters.Cleo;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext.Actions;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot276.WinLines
{
    internal class Slot276SingleWildBlinkAction : BaseAnimWinScaleAction, ISkippableAction
    {
        private readonly AnimationScaleDataItem _animationData;
        private readonly Slot276WildReelController _controller;
        private readonly IList<int> _wildReels;
        /// <summary>
        /// Each icon's own action is looked up under this key to find the longest duration.
        /// </summary>
        private readonly string _singleAnimName = string.Empty;

        public Slot276SingleWildBlinkAction(IReelEngine engine, List<Line> winLines, ISpinConfig config, 
            string animation, AnimationScaleDataItem animationData, GameComponent objectToScale,
            Slot276WildReelController controller, IList<int> wildReels):  base(engine, winLines, null, config, null, animation, objectToScale)
        {
            _animationData = animationData;
            _controller = controller;
            _wildReels = wildReels;
        }
        protected override AbstractIntervalAction Build()
        {
            return CreateLineAnimation();
        }
        protected virtual AbstractIntervalAction CreateLineAnimation()
        {
            var animations = new List<AbstractIntervalAction>();
            var stopAnimations = new List<AbstractIntervalAction>();

            // Stays 0 when no animated icon has an action under that key, in which case the blink
            // effect runs without a time limit.
            float maxDuration = 0;

            foreach (var iconIndex in _animationData.IconsBatch)
            {
                // Icons that are not animated add no steps and do not affect the duration.
                if (iconIndex.IsAnimated)
                {
                    var animEngine = Engine.IconModel.Icon(iconIndex.DrawableIndex, true, 0);
                    AbstractIntervalAction singleAnimAction;
                    if (animEngine != null &&
                        animEngine.GetActions().TryGetValue(_singleAnimName, out singleAnimAction) && 
                        singleAnimAction.DurationInMilliseconds > maxDuration)
                    {
                        maxDuration = singleAnimAction.DurationInMilliseconds;
                    }

                    // Wild reel icons get no stop step, and a reel with several animated icons
                    // gets one StartReelAnimation call per icon. Example: animated icons on reels
                    // 1 and 3 with wild reels {3} give start(1), controller reel 3, effect,
                    // stop(1).
                    if (_wildReels.Contains(iconIndex.Reel))
                    {
                        animations.Add(new FuncIntervalAction(() => _controller.StartReelAnimation(iconIndex.Reel), true));
                    }
                    else
                    {
                        animations.Add(StartAnimationOnIcon(iconIndex.Reel, iconIndex.Line));
                        stopAnimations.Add(StopAnimationOnIcon(iconIndex.Reel, iconIndex.Line));
                    }
                }
            }

            var effect = new ScaleBlinkAction(ObjectToScale, Config.ScaleEffectDelta,
                Config.ScaleEffectFreezeCoef, maxDuration, Config.BlinkIterations);
            // When a duration was found, the effect is cut to it in milliseconds, the same value
            // given to ScaleBlinkAction.
            animations.Add(maxDuration > 0 ? new TimedIntervalAction(effect, maxDuration) : effect);

            animations.AddRange(stopAnimations);

            return new SequenceInterval(animations);
        }

        public void Skip()
        {
            End();
        }
    }
}
