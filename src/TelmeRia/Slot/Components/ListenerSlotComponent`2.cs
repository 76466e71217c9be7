using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// A listener component bound to the machine's game state machine of type TStateMachine, taken
    /// from the environment when the state machines are initialized; the responses it reads are the
    /// ones of the Stop state.
    /// </summary>
    public class ListenerSlotComponent<TResult, TStateMachine> : ListenerSlotComponent
        where TStateMachine : class, IGameStateMachine<SpinResponse>
    {
        protected new TStateMachine GameStateMachine { get; private set; }

        protected new SpinResponse CurrentResponse => GameStateMachine.Stop.CurrentResponse;

        protected new SpinResponse PreviousResponse => GameStateMachine.Stop.PreviousResponse;

        public override void InitializeStateMachine()
        {
            base.InitializeStateMachine();
            GameStateMachine = MachineEnvironment.GetGameStateMachine<TStateMachine>();
        }
    }
}
