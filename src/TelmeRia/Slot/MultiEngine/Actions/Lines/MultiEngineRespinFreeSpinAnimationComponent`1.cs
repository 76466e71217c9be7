using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.RespinsSlot;

namespace TelmeRia.Slot.MultiEngine.Actions.Lines
{
    /// <summary>
    /// The free spins' animations of a multi-engine slot that has respins, and the respins' own on its
    /// respins state machine: a respin starts the engines at the free-spin pace; the spin that begins
    /// respins stops at the regular pace; a respin stops at the free-spin pace while free spins run on
    /// (at the regular one otherwise); the last respin shows its win lines only inside free or auto spins.
    /// </summary>
    public class MultiEngineRespinFreeSpinAnimationComponent<TStateMachine> : MultiEngineFreeSpinAnimationComponent
        where TStateMachine : class, IRespinsStateMachine<SpinResponse>
    {
        protected TStateMachine RespinsStateMachine { get; private set; }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return RespinsStateMachine = MachineEnvironment.GetGameStateMachine<TStateMachine>();
        }

        public override void Initialize()
        {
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
        /// A respin's win lines, on every engine as a free spin's.
        /// </summary>
        protected virtual AbstractIntervalAction BuildReSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            return BuildFreeSpinLineAction(response, spinConfig);
        }
    }
}
