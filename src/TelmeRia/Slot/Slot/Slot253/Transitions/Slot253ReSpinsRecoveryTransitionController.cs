/*
 * Builds the action that restores a respin session when the game starts into RespinsRecovery. It
 * first redraws sticky icons from the current response without animation. It then switches the
 * slot to respin mode and prepares frames, both async and tied to the current stage's cancellation
 * token. Finally it restores the win, respin background, jackpot animations, lights, panel and
 * cats. The steps run as a series, so this last restore waits for both async steps.
 */
using StateId = TelmeRia.Core.BaseGame.GameStateMachineStates;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.Slot.Slot253.Jackpot;
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Slot.Slot.Slot253.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot253.Sticky;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot253.Transitions
{
    public class Slot253ReSpinsRecoveryTransitionController : TransitionControllerBase
    {
        private readonly IStageHolder _stage;
        private readonly ICatsController _cats;
        private readonly Slot253Config _config;
        private readonly ISlotSwitcher _switcher;
        private readonly IFrameController _frames;
        private readonly ISlot253WinUpdater _updater;
        private readonly IRespinPanelController _panel;
        private readonly IBackgroundSwitcher _background;
        private readonly IRespinLightsController _anticipatior;
        private readonly IJackpotAnimationManager _jackpotManager;
        private readonly IStickyIconsController _stickyController;

        public Slot253ReSpinsRecoveryTransitionController(
            ISlotSwitcher switcher,
            IStickyIconsController stickyController,
            Slot253Config config,
            IStageHolder stage,
            IRespinPanelController panel,
            ICatsController cats,
            IBackgroundSwitcher background,
            IFrameController frames,
            IJackpotAnimationManager jackpotManager,
            IRespinLightsController anticipatior,
            ISlot253WinUpdater updater)
        {
            _cats = cats;
            _panel = panel;
            _stage = stage;
            _config = config;
            _frames = frames;
            _updater = updater;
            _switcher = switcher;
            _background = background;
            _anticipatior = anticipatior;
            _jackpotManager = jackpotManager;
            _stickyController = stickyController;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Read once when the action is built. The switch lambda passes the token it is given
            // to SwitchAsync, while PrepareFramesAsync is called without a token.
            var token = _stage.CurrentStage.StageCancellationToken;

            return new SeriesAction(
                    new FuncIntervalAction(_stickyController.RestoreStickyIcons),
                    new LazyTaskAction(t => _switcher.SwitchAsync(_config.SwitcherConfig.RespinSlotMode, t), token),
                    new LazyTaskAction(t => _frames.PrepareFramesAsync(), token),
                    new FuncIntervalAction(RespinRestoreActions)
                );
        }

        /// <summary>
        /// Runs after the slot is already in respin mode and the frames are prepared.
        /// </summary>
        private void RespinRestoreActions()
        {
            _updater.UpdateWin();
            _background.ShowRespinBackground();
            _jackpotManager.UpdateJackpotAnimations();
            _anticipatior.ShowLights();
            _panel.Show();
            _cats.Show();
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // Binds this controller to the InitGame to RespinsRecovery edge through the
            // InitToRespinsRecovery transition type.
            return TransitionIndex.FromType<InitToRespinsRecovery<SpinResponse>>(StateId.InitGame, StateId.RespinsRecovery);
        }
    }
}
