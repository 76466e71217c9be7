/*
 * Exposes a generic game state machine, whatever SpinResponse subtype it answers with, through
 * IRespinsStateMachine<SpinResponse>, so code built against the respins interface can drive its
 * re-spin states. Every member is an expression-bodied property that asks the wrapped machine
 * (_stm, kept by the base adapter) for the matching state or transition on each read, and the
 * adapter stores nothing itself. The members fall into four groups: the four re-spin states, the
 * regular flow into, through and out of re-spins, the recovery entries, and the bonus entries.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Shared.Slot.RespinsSlot
{
    /// <summary>
    /// The adapter of a generic game state machine that has the re-spin states (those of
    /// ReSpinGameStateMachineBehavior): it shows the machine to the slot's components as a respins state
    /// machine too, so components written for RespinsStateMachine work on the generic one.
    /// </summary>
    public class RespinsGenericGameStateMachineAdapter<TResponse> : GenericGameStateMachineAdapter<TResponse>,
        IRespinsStateMachine<SpinResponse> where TResponse : SpinResponse
    {
        /// <summary>
        /// The machine is passed straight to the base adapter, and this class keeps no copy of its
        /// own.
        /// </summary>
        public RespinsGenericGameStateMachineAdapter(Core.BaseGame.GenericStateMachine.IGameStateMachine<TResponse> genericStateMachine)
            : base(genericStateMachine)
        {
        }

        public IResponseState<SpinResponse> BeginRespins => _stm.GetBeginReSpins();

        public IResponseState<SpinResponse> Respins => _stm.GetReSpins();

        public IResponseState<SpinResponse> EndOfRespins => _stm.GetEndOfReSpins();

        public IResponseState<SpinResponse> RespinsRecovery => _stm.GetReSpinsRecovery();

        public IResponseTransition<SpinResponse> MakeRequestToStopBeginRespins => _stm.GetMakeRequestToStopBeginRespins();

        public IResponseTransition<SpinResponse> StopToBeginRespins => _stm.GetStopToBeginRespins();

        public IResponseTransition<SpinResponse> BeginRespinsToRespins => _stm.GetBeginRespinsToRespins();

        public IResponseTransition<SpinResponse> MakeRequestToStopRespins => _stm.GetMakeRequestToStopRespins();

        public IResponseTransition<SpinResponse> StopToRespins => _stm.GetStopToRespins();

        /// <summary>
        /// This is the only member typed as a plain ITransition rather than IResponseTransition, so
        /// no SpinResponse is exposed with it.
        /// </summary>
        public ITransition RespinsToMakeRequest => _stm.GetRespinsToMakeRequest();

        public IResponseTransition<SpinResponse> MakeRequestToEndRespins => _stm.GetMakeRequestToEndRespins();

        public IResponseTransition<SpinResponse> StopToEndRespins => _stm.GetStopToEndRespins();

        public IResponseTransition<SpinResponse> EndRespinsToIdle => _stm.GetEndRespinsToIdle();

        /// <summary>
        /// EndOfRespins can leave for idle, free spins, the end of free spins or a scatter, and
        /// each exit is its own transition.
        /// </summary>
        public IResponseTransition<SpinResponse> EndRespinsToFreeSpin => _stm.GetEndRespinsToFreeSpin();

        public IResponseTransition<SpinResponse> EndRespinsToEndFreeSpin => _stm.GetEndRespinsToEndFreeSpin();

        public IResponseTransition<SpinResponse> EndRespinsToScatter => _stm.GetEndRespinsToScatter();

        /// <summary>
        /// Re-spins are rejoined through RespinsRecovery, either from init or from one of three
        /// free-spin states, and RespinsRecoveryToRespin then resumes them.
        /// </summary>
        public IResponseTransition<SpinResponse> InitToRespinsRecovery => _stm.GetInitToRespinsRecovery();

        public IResponseTransition<SpinResponse> FreeSpinRecoveryToRespinsRecovery => _stm.GetFreeSpinRecoveryToRespinsRecovery();

        public IResponseTransition<SpinResponse> EndFreeSpinToRespinRecovery => _stm.GetEndFreeSpinToRespinRecovery();

        public IResponseTransition<SpinResponse> BeginFreeSpinToRespinRecovery => _stm.GetBeginFreeSpinToRespinRecovery();

        public IResponseTransition<SpinResponse> RespinsRecoveryToRespin => _stm.GetRespinsRecoveryToRespin();

        public IResponseTransition<SpinResponse> BonusToBeginRespins => _stm.GetBonusToBeginRespins();

        public IResponseTransition<SpinResponse> BonusToRespins => _stm.GetBonusToRespins();

        public IResponseTransition<SpinResponse> BonusToEndRespins => _stm.GetBonusToEndRespins();
    }
}
