/*
 * Extends the base game state machine with four re-spin states and twenty transitions, each kept
 * in a protected field and exposed through a property. The base machine's states and transitions
 * are built around the re-spin ones: base states first, base transitions last. Each
 * response-driven transition receives the shared ResponseHolder to inspect the current response;
 * only RespinsToMakeRequest is built without it. The properties let components such as
 * RespinsAnimationComponent attach animations without reaching into the fields.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.RespinsSlot.Transitions;
using Monosyne;

namespace TelmeRia.Slot.RespinsSlot
{
    /// <summary>
    /// The game state machine of slots with re-spins. A response that gives re-spins leads from Stop to
    /// BeginRespins, which waits for the machine to be resumed; the re-spins then run one after another
    /// (Respins, MakeRequest, Stop) while the count stays above zero, and the response that brings it to zero
    /// leads to EndOfRespins, which, resumed, goes on to Idle, the free spins, their end or the scatter game.
    /// A start response in a re-spin round recovers it through RespinsRecovery.
    /// </summary>
    public class RespinsStateMachine<TResponse> : GameStateMachine<TResponse>, IRespinsStateMachine<TResponse>
        where TResponse : SpinResponse
    {
        /// <summary>
        /// These are created in CreateStates and are null before it; all four are handed to
        /// transitions as targets.
        /// </summary>
        protected ResponseState<TResponse> _beginRespins, _respins, _endOfRespins, _respinsRecovery;

        /// <summary>
        /// There is one field per transition added in CreateTransitions; each is built with the
        /// state it leads to and registered on the state it leaves.
        /// </summary>
        protected MakeRequestToStopBeginRespins<TResponse> _makeRequestToStopBeginRespins;
        protected StopToBeginRespins<TResponse> _stopToBeginRespins;
        protected BeginRespinsToRespins<TResponse> _beginRespinsToRespins;
        protected MakeRequestToStopRespins<TResponse> _makeRequestToStopRespins;
        protected StopToRespins<TResponse> _stopToRespins;
        /// <summary>
        /// This is the only transition not typed on TResponse.
        /// </summary>
        protected RespinsToMakeRequest _respinsToMakeRequest;
        protected MakeRequestToEndRespins<TResponse> _makeRequestToEndRespins;
        protected StopToEndRespins<TResponse> _stopToEndRespins;
        protected EndRespinsToIdle<TResponse> _endRespinsToIdle;
        protected EndRespinsToFreeSpin<TResponse> _endRespinsToFreeSpin;
        protected EndRespinsToEndFreeSpin<TResponse> _endRespinsToEndFreeSpin;
        protected EndRespinsToScatter<TResponse> _endRespinsToScatter;
        protected InitToRespinsRecovery<TResponse> _initToRespinsRecovery;
        protected FreeSpinRecoveryToRespinsRecovery<TResponse> _freeSpinRecoveryToRespinsRecovery;
        protected EndFreeSpinToRespinRecovery<TResponse> _endFreeSpinToRespinRecovery;
        protected BeginFreeSpinToRespinRecovery<TResponse> _beginFreeSpinToRespinRecovery;
        protected RespinsRecoveryToRespin<TResponse> _respinsRecoveryToRespin;
        protected BonusToBeginRespins<TResponse> _bonusToBeginRespins;
        protected BonusToRespins<TResponse> _bonusToRespins;
        protected BonusToEndRespins<TResponse> _bonusToEndRespins;

        /// <summary>
        /// States and transitions are not built here; only the frame pulse and spin requestor go to
        /// the base.
        /// </summary>
        public RespinsStateMachine(IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor) : base(pulse, spinRequestor)
        {
        }

        protected override void CreateStates()
        {
            // Base states come first, because CreateTransitions attaches exits to _stop,
            // _makeRequest, _bonus and other base states, and leads some to _scatter, _freeSpin,
            // _endOfFreeSpins and _idle; any still null would make AddTransition fail.
            base.CreateStates();
            _beginRespins = CreateState(GameStateMachineStates.BeginRespins);
            _respins = CreateState(GameStateMachineStates.Respins);
            _endOfRespins = CreateState(GameStateMachineStates.EndOfRespins);
            _respinsRecovery = CreateState(GameStateMachineStates.RespinsRecovery);
        }

        /// <summary>
        /// The re-spin exits come before the base ones: a re-spin response has no free spins, so the regular
        /// spin exits of MakeRequest, Stop, InitGame and Bonus would take it otherwise.
        /// </summary>
        protected override void CreateTransitions()
        {
            // MakeRequest gets three re-spin exits, all leading to Stop and registered in begin,
            // middle, end order.
            _makeRequestToStopBeginRespins = new MakeRequestToStopBeginRespins<TResponse>(_stop, ResponseHolder);
            _makeRequest.AddTransition(_makeRequestToStopBeginRespins);
            _makeRequestToStopRespins = new MakeRequestToStopRespins<TResponse>(_stop, ResponseHolder);
            _makeRequest.AddTransition(_makeRequestToStopRespins);
            _makeRequestToEndRespins = new MakeRequestToEndRespins<TResponse>(_stop, ResponseHolder);
            _makeRequest.AddTransition(_makeRequestToEndRespins);

            // Stop gets three exits, one to each of BeginRespins, Respins and EndOfRespins,
            // registered in that order.
            _stopToBeginRespins = new StopToBeginRespins<TResponse>(_beginRespins, ResponseHolder);
            _stop.AddTransition(_stopToBeginRespins);
            _stopToRespins = new StopToRespins<TResponse>(_respins, ResponseHolder);
            _stop.AddTransition(_stopToRespins);
            _stopToEndRespins = new StopToEndRespins<TResponse>(_endOfRespins, ResponseHolder);
            _stop.AddTransition(_stopToEndRespins);

            // BeginRespins has a single exit, to Respins, and Respins has a single exit back to
            // MakeRequest, closing the loop MakeRequest, Stop, Respins.
            _beginRespinsToRespins = new BeginRespinsToRespins<TResponse>(_respins, ResponseHolder);
            _beginRespins.AddTransition(_beginRespinsToRespins);
            _respinsToMakeRequest = new RespinsToMakeRequest(_makeRequest);
            _respins.AddTransition(_respinsToMakeRequest);

            // EndOfRespins exits are registered scatter first, then free spins, end of free spins,
            // and idle last.
            _endRespinsToScatter = new EndRespinsToScatter<TResponse>(_scatter, ResponseHolder);
            _endOfRespins.AddTransition(_endRespinsToScatter);
            _endRespinsToFreeSpin = new EndRespinsToFreeSpin<TResponse>(_freeSpin, ResponseHolder);
            _endOfRespins.AddTransition(_endRespinsToFreeSpin);
            _endRespinsToEndFreeSpin = new EndRespinsToEndFreeSpin<TResponse>(_endOfFreeSpins, ResponseHolder);
            _endOfRespins.AddTransition(_endRespinsToEndFreeSpin);
            _endRespinsToIdle = new EndRespinsToIdle<TResponse>(_idle, ResponseHolder);
            _endOfRespins.AddTransition(_endRespinsToIdle);

            // Four existing states get an exit into RespinsRecovery: InitGame, FreeSpinRecovery,
            // EndOfFreeSpins and BeginFreeSpins.
            _initToRespinsRecovery = new InitToRespinsRecovery<TResponse>(_respinsRecovery, ResponseHolder);
            _initGame.AddTransition(_initToRespinsRecovery);
            _freeSpinRecoveryToRespinsRecovery = new FreeSpinRecoveryToRespinsRecovery<TResponse>(_respinsRecovery, ResponseHolder);
            _freeSpinRecovery.AddTransition(_freeSpinRecoveryToRespinsRecovery);
            _endFreeSpinToRespinRecovery = new EndFreeSpinToRespinRecovery<TResponse>(_respinsRecovery, ResponseHolder);
            _endOfFreeSpins.AddTransition(_endFreeSpinToRespinRecovery);
            _beginFreeSpinToRespinRecovery = new BeginFreeSpinToRespinRecovery<TResponse>(_respinsRecovery, ResponseHolder);
            _beginFreeSpins.AddTransition(_beginFreeSpinToRespinRecovery);
            // RespinsRecovery leaves only to Respins, joining the regular re-spin loop.
            _respinsRecoveryToRespin = new RespinsRecoveryToRespin<TResponse>(_respins, ResponseHolder);
            _respinsRecovery.AddTransition(_respinsRecoveryToRespin);

            // Bonus gets exits to all three re-spin states, so after Bonus the machine can land in
            // any of them.
            _bonusToBeginRespins = new BonusToBeginRespins<TResponse>(_beginRespins, ResponseHolder);
            _bonus.AddTransition(_bonusToBeginRespins);
            _bonusToRespins = new BonusToRespins<TResponse>(_respins, ResponseHolder);
            _bonus.AddTransition(_bonusToRespins);
            _bonusToEndRespins = new BonusToEndRespins<TResponse>(_endOfRespins, ResponseHolder);
            _bonus.AddTransition(_bonusToEndRespins);

            // Base transitions are registered last, after every re-spin exit on the shared states
            // MakeRequest, Stop, InitGame, Bonus and the free spin states.
            base.CreateTransitions();
        }

        /// <summary>
        /// The re-spin states are given as states, so subclasses can lead their own transitions to them.
        /// </summary>
        public ResponseState<TResponse> BeginRespins => _beginRespins;
        public ResponseState<TResponse> Respins => _respins;
        public ResponseState<TResponse> EndOfRespins => _endOfRespins;
        public ResponseState<TResponse> RespinsRecovery => _respinsRecovery;

        /// <summary>
        /// The explicit interface members return the same state objects typed as IResponseState,
        /// for callers that hold only IRespinsStateMachine.
        /// </summary>
        IResponseState<TResponse> IRespinsStateMachine<TResponse>.BeginRespins => _beginRespins;
        IResponseState<TResponse> IRespinsStateMachine<TResponse>.Respins => _respins;
        IResponseState<TResponse> IRespinsStateMachine<TResponse>.EndOfRespins => _endOfRespins;
        IResponseState<TResponse> IRespinsStateMachine<TResponse>.RespinsRecovery => _respinsRecovery;

        /// <summary>
        /// Transitions are exposed through interfaces, and RespinsAnimationComponent attaches its
        /// lazy animations through these properties.
        /// </summary>
        public IResponseTransition<TResponse> MakeRequestToStopBeginRespins => _makeRequestToStopBeginRespins;
        public IResponseTransition<TResponse> StopToBeginRespins => _stopToBeginRespins;
        public IResponseTransition<TResponse> BeginRespinsToRespins => _beginRespinsToRespins;
        public IResponseTransition<TResponse> MakeRequestToStopRespins => _makeRequestToStopRespins;
        public IResponseTransition<TResponse> StopToRespins => _stopToRespins;
        /// <summary>
        /// This one is only an ITransition with no response type, so RespinsAnimationComponent sets
        /// a parameterless animation on it.
        /// </summary>
        public ITransition RespinsToMakeRequest => _respinsToMakeRequest;
        public IResponseTransition<TResponse> MakeRequestToEndRespins => _makeRequestToEndRespins;
        public IResponseTransition<TResponse> StopToEndRespins => _stopToEndRespins;
        public IResponseTransition<TResponse> EndRespinsToIdle => _endRespinsToIdle;
        public IResponseTransition<TResponse> EndRespinsToFreeSpin => _endRespinsToFreeSpin;
        public IResponseTransition<TResponse> EndRespinsToEndFreeSpin => _endRespinsToEndFreeSpin;
        public IResponseTransition<TResponse> EndRespinsToScatter => _endRespinsToScatter;
        public IResponseTransition<TResponse> InitToRespinsRecovery => _initToRespinsRecovery;
        public IResponseTransition<TResponse> FreeSpinRecoveryToRespinsRecovery => _freeSpinRecoveryToRespinsRecovery;
        public IResponseTransition<TResponse> EndFreeSpinToRespinRecovery => _endFreeSpinToRespinRecovery;
        public IResponseTransition<TResponse> BeginFreeSpinToRespinRecovery => _beginFreeSpinToRespinRecovery;
        public IResponseTransition<TResponse> RespinsRecoveryToRespin => _respinsRecoveryToRespin;
        public IResponseTransition<TResponse> BonusToBeginRespins => _bonusToBeginRespins;
        public IResponseTransition<TResponse> BonusToRespins => _bonusToRespins;
        public IResponseTransition<TResponse> BonusToEndRespins => _bonusToEndRespins;
    }
}
