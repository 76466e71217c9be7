/*
 * Sends a re-spin request whenever the Slot112 state machine takes any of its three transitions
 * into the silent re-spin. The reply is posted back into the machine as a response event. Load
 * builds the requestor, and Initialize hands it the bet manager and response wrapper. Subscribe
 * reads _stateMachine, so GetStateMachineInternal must already have set it. No request is made
 * while the shared progress bonus reports cancellation.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot112.ProgressPanel;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Events;

namespace TelmeRia.Slot.Slot.Slot112
{
    internal class Slot112SilentReSpinComponent : SlotComponent
    {
        private Slot112ReSpinRequestor _reSpinRequestor;
        private Slot112GameStateMachine<SpinResponse> _stateMachine;
        private readonly Slot112ProgressBonus _progressBonus;

        public Slot112SilentReSpinComponent(Slot112ProgressBonus progressBonus)
        {
            _progressBonus = progressBonus;
        }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // The assignment caches the machine so that Subscribe, Unsubscribe and DoRequest can
            // use its concrete Slot112 transitions.
            return _stateMachine = MachineEnvironment.GetGameStateMachine<Slot112GameStateMachine<SpinResponse>>();
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _reSpinRequestor = new Slot112ReSpinRequestor(context.PluginFeatures, context.SlotRequestFacade,
                context.GameService, context.GameInfo, MachineEnvironment.ResponseConverter,
                context.CancellationTokenSource);
        }

        public override void Initialize()
        {
            base.Initialize();
            _reSpinRequestor.Initialize(MachineEnvironment.BetManager, MachineEnvironment.ResponseWrapper);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.StopToSilentRespin.Triggered += OnStopToSilentRespinTriggered;
            _stateMachine.InitToSilentRespin.Triggered += OnInitToSilentRespinTriggered;
            _stateMachine.ScatterToSilentRespin.Triggered += OnScatterToSilentRespinTriggered;
        }

        public override void Unsubscribe()
        {
            // The null check lets Unsubscribe run safely even if the state machine was never
            // fetched.
            if (_stateMachine != null)
            {
                _stateMachine.StopToSilentRespin.Triggered -= OnStopToSilentRespinTriggered;
                _stateMachine.InitToSilentRespin.Triggered -= OnInitToSilentRespinTriggered;
                _stateMachine.ScatterToSilentRespin.Triggered -= OnScatterToSilentRespinTriggered;
            }

            base.Unsubscribe();
        }

        private void OnScatterToSilentRespinTriggered(Event obj)
        {
            DoRequest(obj);
        }

        private void OnInitToSilentRespinTriggered(Event obj)
        {
            DoRequest(obj);
        }

        private void OnStopToSilentRespinTriggered(Event obj)
        {
            DoRequest(obj);
        }

        /// <summary>
        /// Uses async void so the transition handler returns at once. The reply is posted later,
        /// once the request completes.
        /// </summary>
        private async void DoRequest(Event obj)
        {
            if (_progressBonus.IsCancelled)
            {
                return;
            }

            // Only response events carry a spin response, so any other event type is ignored and
            // no request is sent.
            if (!(obj is ResponseEvent<SpinResponse>))
            {
                return;
            }

            var response = await _reSpinRequestor.DoRespinRequest();
            // Posting the reply as a new response event lets the state machine's response
            // transitions choose the next state.
            _stateMachine.PostResponseEvent(response);
        }
    }
}
