/*
 * Switches the "wild" scene node between its "wild" and "empty" states as re-spins begin and end,
 * and toggles the footer's pays-both-ways setting. If re-spins are pending at slot start, the node
 * is set to "wild"; otherwise pays-both-ways is enabled. Each spin request disables that setting,
 * and each end of stopping checks the response's re-spin count against _isReSpinMode. The footer
 * comes from the constructor and the game objects from Load, so Initialize must follow Load to
 * find the node and subscribe.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot74
{
    public class Slot74ReSpinAnimationComponent : EnvironmentComponent
    {
        private AbstractNode _slotReSpinAnimation;
        private GraphicsSlotGame _gameScene;
        private ResponseWrapper _responseWrapper;
        private BaseReelsGame _reelsGame;
        /// <summary>
        /// True while the node is in its "wild" state, so StoppingSpin posts each state change only
        /// once.
        /// </summary>
        private bool _isReSpinMode;
        private FooterComponent _footer;

        public Slot74ReSpinAnimationComponent(FooterComponent footer)
        {
            _footer = footer;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _reelsGame = context.ReelsGame;
            _responseWrapper = context.ResponseWrapper;
            _gameScene = context.GameScene as GraphicsSlotGame;
        }

        public override void Initialize()
        {
            base.Initialize();
            _slotReSpinAnimation = _gameScene.FindById<AbstractNode>("wild");

            if (_reelsGame != null && _reelsGame.GameLogic != null)
            {
                _reelsGame.GameLogic.MakeRequest.Entering += OnSpin;
                _reelsGame.GameLogic.Stopping.Exited += StoppingSpin;
            }
        }

        public override void Unsubscribe()
        {
            if (_reelsGame != null && _reelsGame.GameLogic != null)
            {
                _reelsGame.GameLogic.MakeRequest.Entering -= OnSpin;
                _reelsGame.GameLogic.Stopping.Exited -= StoppingSpin;
            }

            base.Unsubscribe();
        }

        public override void Unload(LoadContext context)
        {
            _reelsGame = null;
            _responseWrapper = null;
            _gameScene = null;
            _slotReSpinAnimation = null;
            _footer = null;

            base.Unload(context);
        }

        private void OnSpin()
        {
            _footer.Footer.SetPaysBothWaysEnable(false, true);
        }

        public override void OnSlotStarted()
        {
            // If re-spins are pending but the node was not found, this branch is skipped and the
            // footer branch runs instead.
            if (SpinResult.reSpinCount > 0 && _slotReSpinAnimation != null)
            {
                _slotReSpinAnimation.PostStateMachineEventAsync("wild");
                _isReSpinMode = true;
            }
            else if (_footer != null)
            {
                _footer.Footer.SetPaysBothWaysEnable(true, false);
            }
        }

        /// <summary>
        /// Example: re-spin counts 2, 1, 0 on successive stops post "wild" on the first, nothing on
        /// the second and "empty" on the third.
        /// </summary>
        private void StoppingSpin()
        {
            if (_responseWrapper.SpinResult.reSpinCount == 0 && _isReSpinMode)
            {
                _slotReSpinAnimation.PostStateMachineEventAsync("empty");
                _isReSpinMode = false;
            }

            if (_responseWrapper.SpinResult.reSpinCount > 0 && !_isReSpinMode)
            {
                _slotReSpinAnimation.PostStateMachineEventAsync("wild");
                _isReSpinMode = true;
            }
        }
    }
}
