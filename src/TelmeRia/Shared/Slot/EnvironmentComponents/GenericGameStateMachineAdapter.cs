/*
 * Adapts a state machine that is generic over one response type to the non-generic state machine
 * interface that works in SpinResponse. Each state and transition property is expression-bodied,
 * so every read calls the matching getter on the wrapped machine and nothing is cached here. The
 * control methods pass straight through as well. DoStart is the only member that converts data: it
 * narrows the incoming SpinResponse to TResponse before handing it on. The adapter keeps no state
 * of its own beyond the wrapped machine.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;

namespace TelmeRia.Shared.Slot.EnvironmentComponents
{
    /// <summary>
    /// TResponse is bound to SpinResponse so that each getter of the wrapped machine can be exposed
    /// as an IResponseState or IResponseTransition of SpinResponse.
    /// </summary>
    public class GenericGameStateMachineAdapter<TResponse> : AbstractGameStateMachine,
        IGameStateMachine<SpinResponse>,
        TelmeRia.Core.BaseGame.GenericStateMachine.IGameStateMachineAdapter where TResponse : SpinResponse
    {
        /// <summary>
        /// The wrapped machine. It is assigned once in the constructor and is the target of every
        /// property and method below.
        /// </summary>
        protected readonly TelmeRia.Core.BaseGame.GenericStateMachine.IGameStateMachine<TResponse> _stm;

        public GenericGameStateMachineAdapter(TelmeRia.Core.BaseGame.GenericStateMachine.IGameStateMachine<TResponse> genericStateMachine)
        {
            _stm = genericStateMachine;
        }

        /// <summary>
        /// Does nothing. Setup belongs to whoever builds the wrapped machine.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Returns this same instance. The adapter already implements the SpinResponse-facing
        /// interface, so no separate wrapper object is created.
        /// </summary>
        public virtual IGameStateMachine<SpinResponse> GetGameStateMachineAdapter()
        {
            return this;
        }

        #region IGameState<SpinResponse> Members
        /// <summary>
        /// Each property in this region calls its getter on every access. Two reads can differ if
        /// the wrapped machine returns a different object each time.
        /// </summary>
        public IResponseState<SpinResponse> Bonus => _stm.GetBonus();

        public IResponseState<SpinResponse> BonusRecovery => _stm.GetBonusRecovery();

        public IResponseState<SpinResponse> BeginFreeSpins => _stm.GetBeginFreeSpins();

        public IResponseState<SpinResponse> FreeSpin => _stm.GetFreeSpin();

        public IResponseState<SpinResponse> EndOfFreeSpins => _stm.GetEndOfFreeSpins();

        public IResponseState<SpinResponse> FreeSpinRecovery => _stm.GetFreeSpinRecovery();

        public IResponseState<SpinResponse> Idle => _stm.GetIdle();

        public IResponseState<SpinResponse> InitGame => _stm.GetInitGame();

        public IResponseState<SpinResponse> MakeRequest => _stm.GetMakeRequest();

        public IResponseState<SpinResponse> RegularSpin => _stm.GetRegularSpin();

        public IResponseState<SpinResponse> Stop => _stm.GetStop();

        public IResponseState<SpinResponse> ImmediatelyStop => _stm.GetImmediatelyStop();

        public IResponseState<SpinResponse> Scatter => _stm.GetScatter();

        public IResponseTransition<SpinResponse> BeginFreeSpinToFreeSpin => _stm.GetBeginFreeSpinToFreeSpin();

        public IResponseTransition<SpinResponse> BonusToFreeSpin => _stm.GetBonusToFreeSpin();

        public IResponseTransition<SpinResponse> BonusToBeginFreeSpin => _stm.GetBonusToBeginFreeSpin();

        public IResponseTransition<SpinResponse> BonusToEndFreeSpin => _stm.GetBonusToEndFreeSpin();

        public IResponseTransition<SpinResponse> BonusToRegularSpin => _stm.GetBonusToRegularSpin();

        public IResponseTransition<SpinResponse> BonusToScatter => _stm.GetBonusToScatter();

        public IResponseTransition<SpinResponse> EndFreeSpinToIdle => _stm.GetEndFreeSpinToIdle();

        public IResponseTransition<SpinResponse> StopToEndFreeSpin => _stm.GetStopToEndFreeSpin();

        public IResponseTransition<SpinResponse> MakeRequestToStopBeginFreeSpin => _stm.GetMakeRequestToStopBeginFreeSpin();

        public IResponseTransition<SpinResponse> MakeRequestToStopScatter => _stm.GetMakeRequestToStopScatter();

        public IResponseTransition<SpinResponse> ScatterToBonus => _stm.GetScatterToBonus();

        public IResponseTransition<SpinResponse> ScatterToRegularSpin => _stm.GetScatterToRegularSpin();

        public IResponseTransition<SpinResponse> ScatterToFreeSpin => _stm.GetScatterToFreeSpin();

        public IResponseTransition<SpinResponse> ScatterToEndFreespin => _stm.GetScatterToEndFreespin();

        public IResponseTransition<SpinResponse> StopToBeginFreeSpin => _stm.GetStopToBeginFreeSpin();

        public IResponseTransition<SpinResponse> StopToScatter => _stm.GetStopToScatter();

        /// <summary>
        /// Unlike its neighbours, this transition and IdleToMakeRequest are exposed through their
        /// concrete classes rather than through IResponseTransition.
        /// </summary>
        public FreeSpinToMakeRequest FreeSpinToMakeRequest => _stm.GetFreeSpinToMakeRequest();

        public IdleToMakeRequest IdleToMakeRequest => _stm.GetIdleToMakeRequest();

        public IResponseTransition<SpinResponse> StopToImmediatelyStop => _stm.GetStopToImmediatelyStop();

        public IResponseTransition<SpinResponse> ImmediatelyStopToStop => _stm.GetImmediatelyStopToStop();

        public IResponseTransition<SpinResponse> InitToBonusRecovery => _stm.GetInitToBonusRecovery();

        public IResponseTransition<SpinResponse> InitToScatter => _stm.GetInitToScatter();

        public IResponseTransition<SpinResponse> InitToIdle => _stm.GetInitToIdle();

        public IResponseTransition<SpinResponse> InitToFreeSpinRecovery => _stm.GetInitToFreeSpinRecovery();

        public IResponseTransition<SpinResponse> InitToBeginFreeSpin => _stm.GetInitToBeginFreeSpin();

        public IResponseTransition<SpinResponse> MakeRequestToStopBonus => _stm.GetMakeRequestToStopBonus();

        public IResponseTransition<SpinResponse> MakeRequestToStopFreeSpin => _stm.GetMakeRequestToStopFreeSpin();

        public IResponseTransition<SpinResponse> MakeRequestToStopRegularSpin => _stm.GetMakeRequestToStopRegularSpin();

        public IResponseTransition<SpinResponse> RegularSpinToIdle => _stm.GetRegularSpinToIdle();

        public IResponseTransition<SpinResponse> StopToBonus => _stm.GetStopToBonus();

        public IResponseTransition<SpinResponse> StopToFreeSpin => _stm.GetStopToFreeSpin();

        public IResponseTransition<SpinResponse> StopToRegularSpin => _stm.GetStopToRegularSpin();

        public IResponseTransition<SpinResponse> BonusRecoveryToBonus => _stm.GetBonusRecoveryToBonus();

        public IResponseTransition<SpinResponse> BonusRecoveryToInit => _stm.GetBonusRecoveryToInit();

        public IResponseTransition<SpinResponse> FreeSpinRecoveryToFreeSpin => _stm.GetFreeSpinRecoveryToFreeSpin();
        #endregion
        #region IGameState Methods

        /// <summary>
        /// DoSpin and DoStop add no checks and pass straight to the wrapped machine.
        /// </summary>
        public void DoSpin() => _stm.DoSpin();

        public void DoStop() => _stm.DoStop();


        /// <summary>
        /// The cast throws InvalidCastException when the response is some other SpinResponse type.
        /// A caller must pass a response of the exact type this adapter was built for.
        /// </summary>
        public void DoStart(SpinResponse response) => _stm.DoStart((TResponse)response);


        public void Resume() => _stm.Resume();


        /// <summary>
        /// The wrapped machine reports the active state. It is typed as the Monosyne FSM base
        /// state, not as an IResponseState.
        /// </summary>
        public Monosyne.Fsm.AbstractState GetActiveState() => _stm.GetActiveState();


        /// <summary>
        /// The name match is done entirely by the wrapped machine.
        /// </summary>
        public bool ActiveStateIs(string state) => _stm.ActiveStateIs(state);

        #endregion
    }
}
