using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.RespinsSlot
{
    /// <summary>
    /// Plays on the re-spins left when the free spins end: once the end of the free spins has led the
    /// respins state machine into the recovery of those re-spins, it resumes the machine, so that they
    /// run as a recovered round.
    /// </summary>
    class EndFreeSpinToRespinRecoveryComponent : SlotComponent
    {
        protected IRespinsStateMachine<SpinResponse> RespinsStateMachine { get; private set; }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return RespinsStateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            RespinsStateMachine.EndFreeSpinToRespinRecovery.Finished += OnEndFreeSpinToRespinRecoveryFinished;
        }

        public override void Unsubscribe()
        {
            if (RespinsStateMachine != null)
            {
                RespinsStateMachine.EndFreeSpinToRespinRecovery.Finished -= OnEndFreeSpinToRespinRecoveryFinished;
            }

            base.Unsubscribe();
        }

        private void OnEndFreeSpinToRespinRecoveryFinished()
        {
            RespinsStateMachine.Resume();
        }
    }
}
