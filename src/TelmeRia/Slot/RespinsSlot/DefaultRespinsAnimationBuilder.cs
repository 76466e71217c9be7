/*
 * Supplies the respins transitions' animations by delegating each one to BaseActionPlanBuilder
 * with the matching spin config and sound model. Configs and sound models are read from the
 * context on every call rather than cached, so each animation uses the game config current when it
 * is built. Every method is virtual, so a subclass can replace a single transition's animation and
 * keep the rest.
 */
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.RespinsSlot
{
    /// <summary>
    /// The respins' animations from the slot's action plans: the spin that begins respins stops and shows
    /// its wins as a regular spin; each respin starts, stops and shows its wins as a free spin (the last
    /// one too); a recovered respin shows nothing.
    /// </summary>
    internal class DefaultRespinsAnimationBuilder : IRespinsAnimationBuilder
    {
        private readonly BaseActionPlanBuilder _actionPlanBuilder;
        private readonly RespinsAnimationContext _context;

        public DefaultRespinsAnimationBuilder(BaseActionPlanBuilder actionPlanBuilder, RespinsAnimationContext context)
        {
            _actionPlanBuilder = actionPlanBuilder;
            _context = context;
        }

        public virtual AbstractIntervalAction RespinsRecoveryAnimation(SpinResponse current)
        {
            // Returns an empty action of zero duration.
            return new EmptyIntervalAction(0);
        }

        public virtual AbstractIntervalAction RespinsToMakeRequestAnimation(SpinResponse current)
        {
            // The respin start uses the free spin config and sounds, but the game config's general
            // anticipation config.
            var config = _context.ReelsGame.GameConfig;
            return _actionPlanBuilder.BuildStartSpinPlan(config.FreeSpinConfig, _context.GameEnvironment.FreeSpinSoundModel,
                config.AnticipationConfig);
        }

        public virtual AbstractIntervalAction MakeRequestToStopBeginRespinsAnimation(SpinResponse current)
        {
            // The spin that begins the round stops with the regular spin config and sounds, like
            // any normal spin.
            return _actionPlanBuilder.BuildStopRegularSpinPlan(current.ViewReels, _context.ReelsGame.GameConfig.RegularSpinConfig,
                _context.GameEnvironment.RegularSpinSoundModel);
        }

        public virtual AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current)
        {
            return _actionPlanBuilder.BuildRegularLineAnimation(current.WinLines, current.ViewReels,
                _context.ReelsGame.GameConfig.RegularSpinConfig, _context.GameEnvironment.RegularSpinSoundModel);
        }

        public virtual AbstractIntervalAction MakeRequestToStopRespinsAnimation(SpinResponse current)
        {
            // Respin stops use the regular stop plan, fed with the free spin config and sound
            // model instead of the regular ones.
            return _actionPlanBuilder.BuildStopRegularSpinPlan(current.ViewReels, _context.ReelsGame.GameConfig.FreeSpinConfig,
                _context.GameEnvironment.FreeSpinSoundModel);
        }

        public virtual AbstractIntervalAction StopToRespinsAnimation(SpinResponse current)
        {
            return RespinLines(current);
        }

        public virtual AbstractIntervalAction StopToEndRespinsAnimation(SpinResponse current)
        {
            // The last respin's wins use the same free-spin line plan as any middle respin.
            return RespinLines(current);
        }

        private AbstractIntervalAction RespinLines(SpinResponse current)
        {
            return _actionPlanBuilder.BuildFreeSpinsLineAnimation(current.WinLines, current.ViewReels,
                _context.ReelsGame.GameConfig.FreeSpinConfig, _context.GameEnvironment.FreeSpinSoundModel);
        }
    }
}
