/*
 * Switches the state machine's spin animations between auto-spin and regular-spin plans. In auto
 * spin, the start plan uses the regular spin config with the free-spin sound model, and the win
 * plan uses BuildAutoSpinsLineAnimation with the free-spin config and sounds. Regular mode sets
 * the start, stop and win plans back to regular config and sounds.
 */
using Monosyne.Actions.Interval;
using TelmeRia.Slot.SlotCommon.Slot57;
using TelmeRia.Slot.Footer;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using Monosyne;
using TelmeRia.Core.Sounds;
using TelmeRia.Core.BaseGame.SlotBehavior;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.Parameters;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Graphics;
using TelmeRia.Core.BaseGame.GameStateMachine.Component;

namespace TelmeRia.Slot.SlotCommon
{
    internal class CustomAutoSpinsListener : AutoSpinGameLogicComponentListener
    {
        private AbstractIntervalAction _baseRegularStopAnimation;

        public CustomAutoSpinsListener(FooterComponent footerComponent) : base(footerComponent)
        {
        }

        protected override void CreateAutoSpinAnimation()
        {
            // The stop animation is captured only on the first call, and later calls keep it;
            // CreateRegularSpinAnimation hands it back, and it is still null if
            // CreateAutoSpinAnimation has not run yet.
            if (_baseRegularStopAnimation == null)
            {
                _baseRegularStopAnimation = _gameStateMachine.MakeRequestToStopRegularSpin.TransitionAction;
            }
            // SetLazyAnimation takes a factory, so the plan is built only when the transition asks
            // for it, using the config at that moment.
            _gameStateMachine.IdleToMakeRequest.SetLazyAnimation(() => _actionPlanBuilder.BuildStartSpinPlan(_reelsGame.GameConfig.RegularSpinConfig, _reelsGame.GameEnvironment.FreeSpinSoundModel, _reelsGame.GameConfig.AnticipationConfig));
            _gameStateMachine.RegularSpinToIdle.SetLazyAnimation<SpinResponse>(r => _actionPlanBuilder.BuildAutoSpinsLineAnimation(r.WinLines, r.ViewReels, _reelsGame.GameConfig.FreeSpinConfig, _reelsGame.GameEnvironment.FreeSpinSoundModel));
        }

        protected override void CreateRegularSpinAnimation()
        {
            _gameStateMachine.IdleToMakeRequest.SetLazyAnimation(() => _actionPlanBuilder.BuildStartSpinPlan(_reelsGame.GameConfig.RegularSpinConfig, _reelsGame.GameEnvironment.RegularSpinSoundModel, _reelsGame.GameConfig.AnticipationConfig));
            _gameStateMachine.MakeRequestToStopRegularSpin.SetLazyAnimation<SpinResponse>(r => _baseRegularStopAnimation);
            _gameStateMachine.RegularSpinToIdle.SetLazyAnimation<SpinResponse>(r => _actionPlanBuilder.BuildRegularLineAnimation(r.WinLines, r.ViewReels, _reelsGame.GameConfig.RegularSpinConfig, _reelsGame.GameEnvironment.RegularSpinSoundModel));
        }
    }
}
