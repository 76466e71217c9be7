using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Common.Infra;

namespace TelmeRia.Slot.Actions.Lines.Animations
{
    /// <summary>
    /// The free spins' animations of a slot that has respins, and the respins' own on its respins state
    /// machine: a respin starts the reels at the free-spin pace; the spin that begins respins stops at the
    /// regular pace; a respin stops at the free-spin pace while free spins run on (at the regular one
    /// otherwise); the last respin shows its win lines only inside free or auto spins.
    /// </summary>
    public class RespinFreeSpinAnimationComponent : FreeSpinAnimationComponent
    {
        protected SlotStateProvider _slotState;

        protected IRespinsStateMachine<SpinResponse> RespinsStateMachine { get; private set; }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return RespinsStateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
        }

        public override void Initialize()
        {
            _slotState = MachineEnvironment.SlotState;
            base.Initialize();
            RespinsStateMachine.InitToRespinsRecovery.SetLazyAnimation<SpinResponse>(RespinsRecoveryAnimation);
            RespinsStateMachine.MakeRequestToStopBeginRespins.SetLazyAnimation<SpinResponse>(MakeRequestToStopBeginRespinsAnimation);
            RespinsStateMachine.StopToBeginRespins.SetLazyAnimation<SpinResponse>(StopToBeginRespinsAnimation);
            RespinsStateMachine.RespinsToMakeRequest.SetLazyAnimation(() => RespinsToMakeRequestAnimation(CurrentResponse));
            RespinsStateMachine.MakeRequestToStopRespins.SetLazyAnimation<SpinResponse>(MakeRequestToStopRespinsAnimation);
            RespinsStateMachine.MakeRequestToEndRespins.SetLazyAnimation<SpinResponse>(MakeRequestToStopRespinsAnimation);
            RespinsStateMachine.StopToRespins.SetLazyAnimation<SpinResponse>(StopToRespinsAnimation);
            RespinsStateMachine.StopToEndRespins.SetLazyAnimation<SpinResponse>(StopToEndRespinsAnimation);
        }

        /// <summary>
        /// Whether the free spins running before this spin go on after it (a respin inside free spins).
        /// </summary>
        protected bool FreeSpinWasNotInterrupted(SpinResponse current, SpinResponse previous)
        {
            return previous?.FreeSpins != null && current.FreeSpins != null;
        }

        protected virtual AbstractIntervalAction RespinsRecoveryAnimation(SpinResponse current)
        {
            return new EmptyIntervalAction(0);
        }

        protected virtual AbstractIntervalAction MakeRequestToStopBeginRespinsAnimation(SpinResponse current)
        {
            return CreateSlotStopAction(current, GetRegularSpinConfig(), GetRegularSoundModel());
        }

        protected virtual AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current)
        {
            return CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig);
        }

        protected virtual AbstractIntervalAction RespinsToMakeRequestAnimation(SpinResponse current)
        {
            return CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig);
        }

        protected virtual AbstractIntervalAction MakeRequestToStopRespinsAnimation(SpinResponse current, SpinResponse previous)
        {
            var wasNotInterrupted = FreeSpinWasNotInterrupted(current, previous);
            ISpinConfig config = wasNotInterrupted ? MachineEnvironment.GameConfig.FreeSpinConfig : GetRegularSpinConfig();
            IReelSoundModel soundModel = wasNotInterrupted ? MachineEnvironment.FreeSpinSoundModel : GetRegularSoundModel();
            return CreateSlotStopAction(current, config, soundModel);
        }

        protected virtual AbstractIntervalAction StopToRespinsAnimation(SpinResponse current)
        {
            return CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig);
        }

        protected virtual AbstractIntervalAction StopToEndRespinsAnimation(SpinResponse current)
        {
            if (!_slotState.IsRegularFreespins && !_slotState.IsAutospins)
                return new EmptyIntervalAction(0);

            return BuildReSpinLineAction(current, MachineEnvironment.GameConfig.FreeSpinConfig);
        }

        /// <summary>
        /// A respin's win lines, as a free spin's.
        /// </summary>
        protected virtual AbstractIntervalAction BuildReSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            return BuildFreeSpinLineAction(response, spinConfig);
        }
    }
}
