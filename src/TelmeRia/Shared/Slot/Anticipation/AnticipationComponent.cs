using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.Slot.Anticipation
{
    /// <summary>
    /// Works out the anticipation of each spin: as the slot's state machine enters the stop state with the
    /// response, the machine's anticipation controller reads its visible reels and hands the result to the
    /// provider the stopping reels ask.
    /// </summary>
    public class AnticipationComponent : SlotComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly IAnticipationController _anticipationController;

        public AnticipationComponent(IGameStateMachine<SpinResponse> stateMachine, IAnticipationController anticipationController)
        {
            _stateMachine = stateMachine;
            _anticipationController = anticipationController;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.GetStop().ParamedEntering += OnStopEntering;
        }

        public override void Unsubscribe()
        {
            _stateMachine.GetStop().ParamedEntering -= OnStopEntering;
            base.Unsubscribe();
        }

        private void OnStopEntering(SpinResponse current, SpinResponse previous)
        {
            _anticipationController.ProcessAnticipation(current.ViewReels);
        }
    }
}
