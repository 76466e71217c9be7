/*
 * Builds the concrete slot-game state machine on top of the base class's ExclusiveState.
 * Initialize runs three virtual steps in a fixed order: conditions, then states, then transitions,
 * because each transition is built with its target state and attached to an existing source state.
 * Every state and transition built with ResponseHolder shares the one holder the constructor
 * creates, so they all read the same current and previous response. InitGame is the initial state,
 * and Idle and FreeSpin lead into MakeRequest. MakeRequest leads only to Stop, which has seven
 * outgoing transitions. Subclasses can override the build steps and reach every state and
 * transition through the public read-only properties.
 */
using Monosyne;
using Monosyne.Components.Args;
using Monosyne.Fsm;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.BaseGame.GameStateMachine
{
	/// <summary>
	/// Generic over the spin response type, so every state, transition and the holder share one
	/// TResponse type that must derive from SpinResponse.
	/// </summary>
	public class GameStateMachine<TResponse> : GameStateMachineBase<TResponse>, IGameStateMachine<TResponse> where TResponse : SpinResponse
	{
		/// <summary>
		/// Given only to the MakeRequest state; no other state or transition built here receives
		/// it.
		/// </summary>
		protected readonly ISpinRequestor<TResponse> SpinRequestor;

		/// <summary>
		/// All except _makeRequest and _stop are plain ResponseState objects made by CreateState.
		/// All of them stay null until CreateStates runs.
		/// </summary>
		protected ResponseState<TResponse>       _bonus, _bonusRecovery, _beginFreeSpins, _freeSpin, _endOfFreeSpins, _freeSpinRecovery, _idle, _initGame, _scatter, _regularSpin, _immediatelyStop;
		/// <summary>
		/// A specialised state that, unlike the plain states, also receives the spin requestor.
		/// </summary>
		protected MakeRequest<TResponse>         _makeRequest;
		/// <summary>
		/// A specialised state built with Stm, its id and the shared holder. It is the source of
		/// seven transitions, more than any other state here.
		/// </summary>
		protected StopState<TResponse>           _stop;
		
		protected BeginFreeSpinToFreeSpin<TResponse> _beginFreeSpinToFreeSpin;
		protected BonusToFreeSpin<TResponse> _bonusToFreeSpin;
		protected BonusToBeginFreeSpin<TResponse> _bonusToBeginFreeSpin;
		protected BonusToEndFreeSpin<TResponse> _bonusToEndFreeSpin;
		protected BonusToRegularSpin<TResponse> _bonusToRegularSpin;
		protected BonusToScatter<TResponse> _bonusToScatter;
		protected EndFreeSpinToIdle<TResponse> _endFreeSpinToIdle;
		protected StopToEndFreeSpin<TResponse> _stopToEndFreeSpin;
		protected MakeRequestToStopBeginFreeSpin<TResponse> _makeRequestToStopBeginFreeSpin;
		protected MakeRequestToStopScatter<TResponse> _makeRequestToStopScatter;
		protected ScatterToBonus<TResponse> _scatterToBonus;
		protected ScatterToRegularSpin<TResponse> _scatterToRegularSpin;
		protected ScatterToFreeSpin<TResponse> _scatterToFreeSpin;
		protected ScatterToEndFreespin<TResponse> _scatterToEndFreespin;
		protected StopToBeginFreeSpin<TResponse> _stopToBeginFreeSpin;
		protected StopToScatter<TResponse> _stopToScatter;
		protected FreeSpinToMakeRequest _freeSpinToMakeRequest;
		protected IdleToMakeRequest _idleToMakeRequest;
		protected StopToImmediatelyStop<TResponse> _stopToImmediatelyStop;
		protected ImmediatelyStopToStop<TResponse> _immediatelyStopToStop;
		protected InitToBonusRecovery<TResponse> _initToBonusRecovery;
		protected InitToScatter<TResponse> _initToScatter;
		protected InitToIdle<TResponse> _initToIdle;
		protected InitToFreeSpinRecovery<TResponse> _initToFreeSpinRecovery;
		protected InitToBeginFreeSpin<TResponse> _initToBeginFreeSpin;
		protected MakeRequestToStopBonus<TResponse> _makeRequestToStopBonus;
		protected MakeRequestToStopFreeSpin<TResponse> _makeRequestToStopFreeSpin;
		protected MakeRequestToStopRegularSpin<TResponse> _makeRequestToStopRegularSpin;
		protected RegularSpinToIdle<TResponse> _regularSpinToIdle;
		protected StopToBonus<TResponse> _stopToBonus;
		protected StopToFreeSpin<TResponse> _stopToFreeSpin;
		protected StopToRegularSpin<TResponse> _stopToRegularSpin;
		protected BonusRecoveryToBonus<TResponse> _bonusRecoveryToBonus;
		protected BonusRecoveryToInit<TResponse> _bonusRecoveryToInit;
		protected FreeSpinRecoveryToFreeSpin<TResponse> _freeSpinRecoveryToFreeSpin;

		/// <summary>
		/// Creates a new ResponseHolder for this machine and passes it to the base, so response
		/// data is not shared with other machines. No states or transitions exist until Initialize
		/// is called.
		/// </summary>
		public GameStateMachine (IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor) : base(pulse, new ResponseHolder<TResponse>())
		{
			SpinRequestor = spinRequestor;
		}
		
		/// <summary>
		/// Must run before DoStart, Resume or any property read; otherwise those fields are still
		/// null. Calling it again reassigns every state and transition field to new objects.
		/// </summary>
		public void Initialize()
		{
			// Runs before CreateStates, so an override of CreateConditions cannot use any state
			// field yet.
			CreateConditions ();
			CreateStates ();
			CreateTransitions ();
		}

		/// <summary>
		/// Empty hook for subclasses; the base machine builds no conditions.
		/// </summary>
		protected virtual void CreateConditions()
		{

		}

		/// <summary>
		/// The string ids are what ActiveStateIs compares against, so ActiveStateIs("Idle") is true
		/// only while _idle is the first active state. Renaming an id changes what such checks must
		/// pass.
		/// </summary>
		protected virtual void CreateStates()
		{
			_bonus = CreateState("Bonus");
			_bonusRecovery = CreateState("BonusRecovery");
			_freeSpin = CreateState("FreeSpin");
			_freeSpinRecovery = CreateState("FreeSpinRecovery");
			_idle = CreateState("Idle");
			_initGame = CreateState("InitGame");
			// Built directly rather than through CreateState because it needs the spin requestor
			// in addition to Stm and the holder.
			_makeRequest = new MakeRequest<TResponse>(Stm, SpinRequestor, ResponseHolder, "MakeRequest");
			_regularSpin = CreateState ("RegularSpin");
			// Its argument order differs from the CreateState call: id before holder.
			_stop = new StopState<TResponse>(Stm, "Stop", ResponseHolder);
			_immediatelyStop = CreateState("ImmediatelyStop");
			_beginFreeSpins = CreateState("BeginFreeSpins");
			_endOfFreeSpins = CreateState("EndOfFreeSpins");
			_scatter = CreateState("Scatter");

			// DoStart calls Stm.Start, so every start or resume begins at InitGame. An override
			// that replaces this method without calling base must set InitialState itself.
			Stm.InitialState = _initGame;
		}

		/// <summary>
		/// Each pair of lines constructs a transition pointing at its target state, then adds it to
		/// its source state. For example, _bonusToFreeSpin is added to _bonus and targets
		/// _freeSpin. All target and source fields must already be set by CreateStates.
		/// </summary>
		protected virtual void CreateTransitions()
        {
	        _beginFreeSpinToFreeSpin = new BeginFreeSpinToFreeSpin<TResponse>(_freeSpin, ResponseHolder);
            _beginFreeSpins.AddTransition (_beginFreeSpinToFreeSpin);
            
            _bonusToFreeSpin = new BonusToFreeSpin<TResponse>(_freeSpin, ResponseHolder);
            _bonus.AddTransition (_bonusToFreeSpin);

		    _bonusToBeginFreeSpin = new BonusToBeginFreeSpin<TResponse>(_beginFreeSpins, ResponseHolder);
            _bonus.AddTransition (_bonusToBeginFreeSpin);

		    _bonusToEndFreeSpin = new BonusToEndFreeSpin<TResponse>(_endOfFreeSpins, ResponseHolder);
            _bonus.AddTransition (_bonusToEndFreeSpin);
		    
		    _bonusToRegularSpin = new BonusToRegularSpin<TResponse>(_regularSpin, ResponseHolder);
            _bonus.AddTransition (_bonusToRegularSpin);

		    _bonusToScatter = new BonusToScatter<TResponse>(_scatter, ResponseHolder);
            _bonus.AddTransition (_bonusToScatter);
		    
	        _endFreeSpinToIdle = new EndFreeSpinToIdle<TResponse>(_idle, ResponseHolder);
            _endOfFreeSpins.AddTransition ( _endFreeSpinToIdle );
		    
	        // Stop gets its first transition here; the rest are added further down, after the
	        // MakeRequest and Scatter groups.
	        _stopToEndFreeSpin = new StopToEndFreeSpin<TResponse>(_endOfFreeSpins, ResponseHolder);
            _stop.AddTransition ( _stopToEndFreeSpin );
		    
	        // Unlike the others, this transition and IdleToMakeRequest are non-generic and take
	        // only the target state, with no ResponseHolder.
	        _freeSpinToMakeRequest = new FreeSpinToMakeRequest(_makeRequest);
            _freeSpin.AddTransition ( _freeSpinToMakeRequest );
		    
	        _idleToMakeRequest = new IdleToMakeRequest(_makeRequest);
            _idle.AddTransition ( _idleToMakeRequest );
	        
	        // Together with _immediatelyStopToStop below, this forms a two-way link between Stop
	        // and ImmediatelyStop.
	        _stopToImmediatelyStop = new StopToImmediatelyStop<TResponse>(_immediatelyStop, ResponseHolder);
	        _stop.AddTransition ( _stopToImmediatelyStop );
	        
	        // InitGame is the source of five transitions: to BonusRecovery, FreeSpinRecovery,
	        // BeginFreeSpins, Scatter and Idle.
	        _initToBonusRecovery = new InitToBonusRecovery<TResponse>(_bonusRecovery, ResponseHolder);
	        _initGame.AddTransition ( _initToBonusRecovery );
	        
	        _initToFreeSpinRecovery = new InitToFreeSpinRecovery<TResponse>(_freeSpinRecovery, ResponseHolder);
	        _initGame.AddTransition ( _initToFreeSpinRecovery );
	        
	        _initToBeginFreeSpin = new InitToBeginFreeSpin<TResponse>(_beginFreeSpins, ResponseHolder);
	        _initGame.AddTransition ( _initToBeginFreeSpin );

	        // Built through a virtual factory instead of inline, so a subclass can substitute its
	        // own InitToScatter-derived transition while it is still attached to InitGame here.
	        _initToScatter = CreateInitToScatterTransition();
	        _initGame.AddTransition ( _initToScatter );

	        _initToIdle = new InitToIdle<TResponse>(_idle, ResponseHolder);
	        _initGame.AddTransition ( _initToIdle );

	        _immediatelyStopToStop = new ImmediatelyStopToStop<TResponse>(_stop, ResponseHolder);
	        _immediatelyStop.AddTransition( _immediatelyStopToStop );

	        // All five MakeRequest transitions target the same Stop state; they differ only in
	        // their transition type.
	        _makeRequestToStopBeginFreeSpin = new MakeRequestToStopBeginFreeSpin<TResponse>(_stop, ResponseHolder);
	        _makeRequest.AddTransition(_makeRequestToStopBeginFreeSpin);
	        _makeRequestToStopBonus = new MakeRequestToStopBonus<TResponse>(_stop, ResponseHolder);
	        _makeRequest.AddTransition(_makeRequestToStopBonus);
	        _makeRequestToStopFreeSpin = new MakeRequestToStopFreeSpin<TResponse>(_stop, ResponseHolder);
	        _makeRequest.AddTransition(_makeRequestToStopFreeSpin);
	        _makeRequestToStopRegularSpin = new MakeRequestToStopRegularSpin<TResponse>(_stop, ResponseHolder);
	        _makeRequest.AddTransition(_makeRequestToStopRegularSpin);
	        _makeRequestToStopScatter = new MakeRequestToStopScatter<TResponse>(_stop, ResponseHolder);
	        _makeRequest.AddTransition(_makeRequestToStopScatter);
	        
	        // RegularSpin has a single way out, back to Idle.
	        _regularSpinToIdle = new RegularSpinToIdle<TResponse>(_idle, ResponseHolder);
	        _regularSpin.AddTransition(_regularSpinToIdle);

	        // Scatter can lead to Bonus, RegularSpin, FreeSpin or EndOfFreeSpins.
	        _scatterToBonus = new ScatterToBonus<TResponse>(_bonus, ResponseHolder);
	        _scatter.AddTransition(_scatterToBonus);

	        _scatterToRegularSpin = new ScatterToRegularSpin<TResponse>(_regularSpin, ResponseHolder);
	        _scatter.AddTransition(_scatterToRegularSpin);

	        _scatterToFreeSpin = new ScatterToFreeSpin<TResponse>(_freeSpin, ResponseHolder);
	        _scatter.AddTransition(_scatterToFreeSpin);
	        
	        _scatterToEndFreespin = new ScatterToEndFreespin<TResponse>(_endOfFreeSpins, ResponseHolder);
	        _scatter.AddTransition(_scatterToEndFreespin);

	        _stopToBeginFreeSpin = new StopToBeginFreeSpin<TResponse>(_beginFreeSpins, ResponseHolder);
	        _stop.AddTransition(_stopToBeginFreeSpin);

	        _stopToBonus = new StopToBonus<TResponse>(_bonus, ResponseHolder);
	        _stop.AddTransition(_stopToBonus);
	        
	        _stopToFreeSpin = new StopToFreeSpin<TResponse>(_freeSpin, ResponseHolder);
	        _stop.AddTransition(_stopToFreeSpin);

	        _stopToRegularSpin = new StopToRegularSpin<TResponse>(_regularSpin, ResponseHolder);
	        _stop.AddTransition(_stopToRegularSpin);

	        _stopToScatter = new StopToScatter<TResponse>(_scatter, ResponseHolder);
	        _stop.AddTransition(_stopToScatter);

	        // The two recovery states are entered only from InitGame in this class.
	        _freeSpinRecoveryToFreeSpin = new FreeSpinRecoveryToFreeSpin<TResponse>(_freeSpin, ResponseHolder);
	        _freeSpinRecovery.AddTransition(_freeSpinRecoveryToFreeSpin);

	        _bonusRecoveryToBonus = new BonusRecoveryToBonus<TResponse>(_bonus, ResponseHolder);
	        _bonusRecovery.AddTransition(_bonusRecoveryToBonus);
	        
	        // The one transition here that leads back to InitGame. Bonus recovery can either
	        // continue into Bonus or return to the starting state.
	        _bonusRecoveryToInit = new BonusRecoveryToInit<TResponse>(_initGame, ResponseHolder);
	        _bonusRecovery.AddTransition(_bonusRecoveryToInit);
        }

        /// <summary>
        /// Called from CreateTransitions after CreateStates, so _scatter is already set when the
        /// default reads it. An override called at another time would see a null _scatter.
        /// </summary>
        protected virtual InitToScatter<TResponse> CreateInitToScatterTransition()
        {
		    return new InitToScatter<TResponse>(_scatter, ResponseHolder);
        }

        /// <summary>
        /// Exposes the state fields through the IResponseState interface; each returns null until
        /// Initialize has run.
        /// </summary>
        public IResponseState<TResponse> Bonus { get { return _bonus; } }
		public IResponseState<TResponse> BonusRecovery { get { return _bonusRecovery; } }
		public IResponseState<TResponse> BeginFreeSpins { get { return _beginFreeSpins; } }
		public IResponseState<TResponse> FreeSpin { get { return _freeSpin; } }
		public IResponseState<TResponse> EndOfFreeSpins { get { return _endOfFreeSpins; } }
		public IResponseState<TResponse> FreeSpinRecovery { get { return _freeSpinRecovery; } }
		public IResponseState<TResponse> Idle { get { return _idle; } }
		public IResponseState<TResponse> InitGame { get { return _initGame; } }
		public IResponseState<TResponse> MakeRequest { get { return _makeRequest; } }
		public IResponseState<TResponse> RegularSpin { get { return _regularSpin; } }
		public IResponseState<TResponse> Stop { get { return _stop; } }
		public IResponseState<TResponse> ImmediatelyStop { get { return _immediatelyStop; } }
		public IResponseState<TResponse> Scatter { get { return _scatter; } }

		/// <summary>
		/// Transitions are exposed as IResponseTransition, except FreeSpinToMakeRequest and
		/// IdleToMakeRequest, which are returned as their concrete non-generic types.
		/// </summary>
		public IResponseTransition<TResponse> BeginFreeSpinToFreeSpin { get { return _beginFreeSpinToFreeSpin; } }
		public IResponseTransition<TResponse> BonusToFreeSpin { get { return _bonusToFreeSpin; } }
		public IResponseTransition<TResponse> BonusToBeginFreeSpin { get { return _bonusToBeginFreeSpin; } }
		public IResponseTransition<TResponse> BonusToEndFreeSpin { get { return _bonusToEndFreeSpin; } }
		public IResponseTransition<TResponse> BonusToRegularSpin { get { return _bonusToRegularSpin; } }
		public IResponseTransition<TResponse> BonusToScatter { get { return _bonusToScatter; } }
		public IResponseTransition<TResponse> EndFreeSpinToIdle { get { return _endFreeSpinToIdle; } }
		public IResponseTransition<TResponse> StopToEndFreeSpin { get { return _stopToEndFreeSpin; } }
		public IResponseTransition<TResponse> MakeRequestToStopBeginFreeSpin { get { return _makeRequestToStopBeginFreeSpin; } }
		public IResponseTransition<TResponse> MakeRequestToStopScatter { get { return _makeRequestToStopScatter; } }
		public IResponseTransition<TResponse> ScatterToBonus { get { return _scatterToBonus; } }
		public IResponseTransition<TResponse> ScatterToRegularSpin { get { return _scatterToRegularSpin; } }
		public IResponseTransition<TResponse> ScatterToFreeSpin { get { return _scatterToFreeSpin; } }
		public IResponseTransition<TResponse> ScatterToEndFreespin { get { return _scatterToEndFreespin; } }
		public IResponseTransition<TResponse> StopToBeginFreeSpin { get { return _stopToBeginFreeSpin; } }
		public IResponseTransition<TResponse> StopToScatter { get { return _stopToScatter; } }
		public FreeSpinToMakeRequest FreeSpinToMakeRequest { get { return _freeSpinToMakeRequest; } }
		public IdleToMakeRequest IdleToMakeRequest { get { return _idleToMakeRequest; } }
		public IResponseTransition<TResponse> StopToImmediatelyStop { get { return _stopToImmediatelyStop; } }
		public IResponseTransition<TResponse> ImmediatelyStopToStop { get { return _immediatelyStopToStop; } }
		public IResponseTransition<TResponse> InitToBonusRecovery { get { return _initToBonusRecovery; } }
		public IResponseTransition<TResponse> InitToScatter { get { return _initToScatter; } }
		public IResponseTransition<TResponse> InitToIdle { get { return _initToIdle; } }
		public IResponseTransition<TResponse> InitToFreeSpinRecovery { get { return _initToFreeSpinRecovery; } }
		public IResponseTransition<TResponse> InitToBeginFreeSpin { get { return _initToBeginFreeSpin; } }
		public IResponseTransition<TResponse> MakeRequestToStopBonus { get { return _makeRequestToStopBonus; } }
		public IResponseTransition<TResponse> MakeRequestToStopFreeSpin { get { return _makeRequestToStopFreeSpin; } }
		public IResponseTransition<TResponse> MakeRequestToStopRegularSpin { get { return _makeRequestToStopRegularSpin; } }
		public IResponseTransition<TResponse> RegularSpinToIdle { get { return _regularSpinToIdle; } }
		public IResponseTransition<TResponse> StopToBonus { get { return _stopToBonus; } }
		public IResponseTransition<TResponse> StopToFreeSpin { get { return _stopToFreeSpin; } }
		public IResponseTransition<TResponse> StopToRegularSpin { get { return _stopToRegularSpin; } }
		public IResponseTransition<TResponse> BonusRecoveryToBonus { get { return _bonusRecoveryToBonus; } }
		public IResponseTransition<TResponse> BonusRecoveryToInit { get { return _bonusRecoveryToInit; } }
		public IResponseTransition<TResponse> FreeSpinRecoveryToFreeSpin { get { return _freeSpinRecoveryToFreeSpin; } }

		/// <summary>
		/// Every state made here shares Stm and the machine's single ResponseHolder, so code in
		/// those states works on the same response data.
		/// </summary>
		protected ResponseState<TResponse> CreateState(string id)
		{
			return new ResponseState<TResponse> (Stm, id, ResponseHolder);
		}
	}

	
}
