using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.SlotCommon.Slot189;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot189.Animations
{
    /// <summary>
    /// The component's set-up and the start of respins (the part its other members call): the respins
    /// state machine's transitions play the animations the component builds, as
    /// MultiEngineRespinFreeSpinAnimationComponent wires its own.
    /// </summary>
    internal partial class Slot189FreeSpinsAnimationComponent
    {
        public override void Initialize()
        {
            base.Initialize();
            _slotSwitcher = CreateSlotSwitcher();
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);
            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            // The moon count feature's points are the moons each zone needs to unlock the next one.
            _moreToUnlockValues = StartGameResponse.GetCountFeature().points;

            GameStateMachine.ScatterToFreeSpin.SetLazyAnimation<SpinResponse>(GetFreeSpinsDelayAnimation);
            _stateMachine.InitToRespinsRecovery.SetLazyAnimation<SpinResponse>(RespinsRecoveryAnimation);
            _stateMachine.MakeRequestToStopBeginRespins.SetLazyAnimation<SpinResponse>(MakeRequestToStopBeginRespinsAnimation);
            _stateMachine.StopToBeginRespins.SetLazyAnimation<SpinResponse>(StopToBeginRespinsAnimation);
            _stateMachine.RespinsToMakeRequest.SetLazyAnimation(GetRespinsToMakeRequestAnimation);
            _stateMachine.MakeRequestToStopRespins.SetLazyAnimation<SpinResponse>(MakeRequestToStopRespinsAnimation);
            _stateMachine.MakeRequestToEndRespins.SetLazyAnimation<SpinResponse>(MakeRequestToStopRespinsAnimation);
            _stateMachine.StopToRespins.SetLazyAnimation<SpinResponse>(StopToRespinsAnimation);
            _stateMachine.StopToEndRespins.SetLazyAnimation<SpinResponse>(StopToEndRespinsAnimation);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.ScatterToFreeSpin.Triggered += _slotSwitcher.StartFreeSpinsAnimation;
            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        /// <summary>
        /// What the recovery shows at once, played: the pearls of the spin go onto the respin engines, the
        /// zone's board (from the regular board, zone oldZoneId), lock, respin counter and moon counter show,
        /// the zone's engines run, the pearls stick and the progress bar comes alive.
        /// </summary>
        private async Task StartRespinsAsync(int count, int oldZoneId, int newZoneId, bool isFreeSpins)
        {
            MachineEnvironment.EventAggregator.SendMessage(new Events.RespinEvents.Start());
            _slotSwitcher.PlayRespinStartSound();
            Slot189Helper.CopyViewReelsToRespinGame(CurrentResponse.ViewReels, _reelEngines,
                id => _slotConfig.Respins.IsPearlIcon(id), () => _slotConfig.Respins.GetRandomIcon());

            await _actionLauncher.StartActionAsync(new SequenceInterval(
                isFreeSpins ? _slotSwitcher.GetFreeSpinsCounterVisibleAnimation(false) : new EmptyIntervalAction(0),
                _slotSwitcher.GetShowSlotZoneAnimation(newZoneId),
                _slotSwitcher.GetZoneLockAnimation(newZoneId),
                _slotSwitcher.GetShowRespinCounterAnimation(count + ReSpinCountCorrection, false),
                _slotSwitcher.GetActivateEnginesByZoneAnimation(newZoneId),
                GetUpdateMoonCounterAnimation(CurrentResponse, newZoneId)));

            _stickyComponent.StickIcons(-1);
            _progressiveComponent.LockProgressBar(false);
            _progressiveComponent.StartIdleTimer();
        }
    }
}
