/*
 * Builds the interval-action sequences for slot 100's respins. Each override reads the current
 * spin result from the shared RespinsAnimationContext, gets old, new or all respin icons from the
 * feature parser, and combines feature animations with the base respins animations in sequence or
 * in parallel. StopReSpinAnimation is the one entry point outside the overrides and clears the
 * feature's wilds from the reel engine.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using static TelmeRia.Core.BaseGame.ActionPlans;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot100
{
    internal class JackAndBeanReSpinsAnimationBuilder : DefaultRespinsAnimationBuilder
    {
        /// <summary>
        /// Shared context that supplies the spin result and the game environment with its reel
        /// engine and sound model.
        /// </summary>
        private readonly RespinsAnimationContext _context;
        private readonly JackAndBeanSlotParams _parameters;
        private readonly JackAndBeanFeatureResponseParser _parser;
        private readonly JackAndBeanReSpinFeatureAnimation _feature;

        public JackAndBeanReSpinsAnimationBuilder(
            BaseActionPlanBuilder actionPlanBuilder, RespinsAnimationContext context,
            JackAndBeanReSpinFeatureAnimation feature, JackAndBeanFeatureResponseParser parser,
            JackAndBeanSlotParams parameters) : base(actionPlanBuilder, context)
        {
            _context = context;
            _feature = feature;
            _parser = parser;
            _parameters = parameters;
        }

        /// <summary>
        /// Restores the background sound, with the flag true only when the response carries no free
        /// spins, and then re-places the wilds from the old icons the parser finds in the spin
        /// result.
        /// </summary>
        public override AbstractIntervalAction RespinsRecoveryAnimation(
            SpinResponse current)
        {
            var icons = _parser.GetOldIcons(_context.SpinResult);

            return new SequenceInterval(
                _feature.RestoreBgSound(_context.GameEnvironment,
                    current.FreeSpins.Count == 0),
                _feature.RecoveryWilds(icons, _context.GameEnvironment.ReelEngine));
        }

        public override AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current)
        {
            // Finds the respin icons by RespinIconId, which is 2 with the default parameters.
            var beans = _context.SpinResult.FindIcons(_parameters.RespinIconId);

            // Assumes at least one respin icon is on the reels; an empty result makes this index
            // throw.
            var bean = beans[0];

            var icons = _parser.GetNewIcons(_context.SpinResult);

            // Redraws every new icon as the respin wild, DrawableIndex 16 by default, before the
            // bean animation uses them.
            foreach (var i in icons)
            {
                i.DrawableIndex = _parameters.RespinWildId;
            }

            // The feature's bean animation plays to completion before the base begin-respins
            // animation starts.
            return new SequenceInterval(
                _feature.BeansAnimation(bean, icons, _context.GameEnvironment.ReelEngine),
                base.StopToBeginRespinsAnimation(current));
        }

        public override AbstractIntervalAction RespinsToMakeRequestAnimation(SpinResponse current)
        {
            var icons = _parser.GetNewIcons(_context.SpinResult);

            var all = _parser.GetAllIcons(_context.SpinResult);

            var actions = new List<AbstractIntervalAction>();

            // All is true for an empty icon list, so the respin info is also shown when the parser
            // returns no icons.
            if (all.All(x => x.DrawableIndex == _parameters.RespinWildId))
            {
                actions.Add(_feature.ShowReSpinInfo());
            }

            // The beanstalk animation runs alongside the base make-request animation, after any
            // info display queued above.
            actions.Add(new ParallelInterval(
                _feature.BeanstalkAnimation(icons, _context.GameEnvironment.ReelEngine),
                base.RespinsToMakeRequestAnimation(current)));

            return new SequenceInterval(actions);
        }


        public override AbstractIntervalAction StopToEndRespinsAnimation(
            SpinResponse current)
        {
            // If free spins remain, the base end-respins animation runs; otherwise the start-spin
            // sound is faded out. Either way the wilds are applied afterwards.
            return new SequenceInterval(current.FreeSpins.Count > 0
                    ? base.StopToEndRespinsAnimation(current)
                    : Sounds.FadeStop(
                        _context.GameEnvironment.RegularSpinSoundModel
                            .GetStartSpinSound()),
                _feature.ApplyWilds(_context.GameEnvironment.ReelEngine));
        }

        /// <summary>
        /// Called from JackAndBeanReSpinsAnimationComponent when the make-request trigger fires.
        /// </summary>
        public void StopReSpinAnimation()
        {
            _feature.ClearWilds(_context.GameEnvironment.ReelEngine);
        }
    }
}
