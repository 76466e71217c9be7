/*
 * Extends the base game state machine with SwitchEngine and CompleteMiniSlots states and wires the
 * transitions that route play through them. RegularSpin, InitGame, FreeSpinRecovery, FreeSpin,
 * Scatter and CompleteMiniSlots each get a transition into SwitchEngine. SwitchEngine gets exits
 * to Idle, EndOfFreeSpins and MakeRequest. Stop gains a path into CompleteMiniSlots. The shared
 * zone manager goes to most transitions; the MakeRequest exit and the CompleteMiniSlots exit get
 * only the ResponseHolder. Every transition is also exposed as a property, so components can
 * subscribe to its Triggered or Finished events and to the new states' Entering and Exited events.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot118.Transitions;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot118
{
    internal class Slot118GameStateMachine<TResponse> : GameStateMachine<TResponse> where TResponse : SpinResponse
    {
        /// <summary>
        /// Shared with the zone-aware transitions, which read the current and next game zone from
        /// it.
        /// </summary>
        protected readonly Slot118GameZoneManager _gameZoneManager;

        public Slot118GameStateMachine(IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor, Slot118GameZoneManager gameZoneManager) : base(pulse, spinRequestor)
        {
            _gameZoneManager = gameZoneManager;
        }

        public ResponseState<TResponse> SwitchEngine { get; private set; }

        public ResponseState<TResponse> CompleteMiniSlots { get; private set; }

        public Slot118IdleToSwitchEngine<TResponse> IdleToSwitchEngine { get; private set; }

        public Slot118FreeSpinToSwitchEngine<TResponse> FreeSpinToSwitchEngine { get; private set; }

        public Slot118ScatterToSwitchEngine<TResponse> ScatterToSwitchEngine { get; private set; }

        public Slot118SwitchEngineToEndOfFreeSpins<TResponse> SwitchEngineToEndOfFreeSpins { get; private set; }

        public Slot118SwitchEngineToMakeRequest<TResponse> SwitchEngineToMakeRequest { get; private set; }

        public Slot118InitToSwitchEngine<TResponse> InitToSwitchEngine { get; private set; }

        public Slot118FreeSpinRecoveryToSwitchEngine<TResponse> FreeSpinRecoveryToSwitchEngine { get; private set; }

        public Slot118SwitchEngineToIdle<TResponse> SwitchEngineToIdle { get; private set; }

        public Slot118StopToCompleteMiniSlots<TResponse> StopToCompleteMiniSlots { get; private set; }

        public Slot118CompleteMiniSlotsToSwitchEngine<TResponse> CompleteMiniSlotsToSwitchEngine { get; private set; }

        /// <summary>
        /// The two new states must exist before CreateTransitions runs, because that method uses
        /// them both as sources and as targets.
        /// </summary>
        protected override void CreateStates()
        {
            base.CreateStates();

            // State names come from nameof, so each name matches its property.
            SwitchEngine = CreateState(nameof(SwitchEngine));
            CompleteMiniSlots = CreateState(nameof(CompleteMiniSlots));
        }

        protected override void CreateTransitions()
        {
            // The base transitions and states such as Idle, FreeSpin, Stop and MakeRequest must
            // exist first, since every transition below attaches to one of them.
            base.CreateTransitions();

            IdleToSwitchEngine = new Slot118IdleToSwitchEngine<TResponse>(SwitchEngine, ResponseHolder, _gameZoneManager);
            // This switch-engine transition is added to RegularSpin, not to Idle, despite its
            // property name.
            RegularSpin.AddTransition(IdleToSwitchEngine);

            InitToSwitchEngine = new Slot118InitToSwitchEngine<TResponse>(SwitchEngine, ResponseHolder, _gameZoneManager);
            InitGame.AddTransition(InitToSwitchEngine);

            FreeSpinRecoveryToSwitchEngine = new Slot118FreeSpinRecoveryToSwitchEngine<TResponse>(SwitchEngine, ResponseHolder, _gameZoneManager);
            FreeSpinRecovery.AddTransition(FreeSpinRecoveryToSwitchEngine);

            // SwitchEngine is given three exits here and below, added in the order Idle,
            // EndOfFreeSpins, MakeRequest.
            SwitchEngineToIdle = new Slot118SwitchEngineToIdle<TResponse>(Idle, ResponseHolder, _gameZoneManager);
            SwitchEngine.AddTransition(SwitchEngineToIdle);

            FreeSpinToSwitchEngine = new Slot118FreeSpinToSwitchEngine<TResponse>(SwitchEngine, ResponseHolder, _gameZoneManager);
            FreeSpin.AddTransition(FreeSpinToSwitchEngine);

            ScatterToSwitchEngine = new Slot118ScatterToSwitchEngine<TResponse>(SwitchEngine, ResponseHolder, _gameZoneManager);
            Scatter.AddTransition(ScatterToSwitchEngine);

            SwitchEngineToEndOfFreeSpins = new Slot118SwitchEngineToEndOfFreeSpins<TResponse>(EndOfFreeSpins, ResponseHolder, _gameZoneManager);
            SwitchEngine.AddTransition(SwitchEngineToEndOfFreeSpins);

            SwitchEngineToMakeRequest = new Slot118SwitchEngineToMakeRequest<TResponse>(MakeRequest, ResponseHolder);
            SwitchEngine.AddTransition(SwitchEngineToMakeRequest);

            // Stop gains a route into CompleteMiniSlots, which itself only leads on to
            // SwitchEngine.
            StopToCompleteMiniSlots = new Slot118StopToCompleteMiniSlots<TResponse>(CompleteMiniSlots, ResponseHolder, _gameZoneManager);
            Stop.AddTransition(StopToCompleteMiniSlots);

            CompleteMiniSlotsToSwitchEngine = new Slot118CompleteMiniSlotsToSwitchEngine<TResponse>(SwitchEngine, ResponseHolder);
            CompleteMiniSlots.AddTransition(CompleteMiniSlotsToSwitchEngine);
        }
    }
}
