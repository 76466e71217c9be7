/*
 * Keeps the fake spinning reels in step with the current feature bet by asking
 * Slot273FakeReelsController to rebuild them whenever a relevant state changes. Three kinds of
 * trigger lead to the same call. The first is entering the init-game state. The second is any of
 * four free-spin transitions: end to idle, end to big win, end to mega win and begin to free spin.
 * The third is a BetChanged message from the event aggregator. None of these take effect until
 * Subscribe has run, and Unsubscribe detaches the same handlers.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.FeatureBet;
using Monosyne.Events;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot273.Icons
{
    internal class Slot273FakeReelsComponent : SlotComponent, IListener<FeatureBetEvents.BetChanged>
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly Slot273FakeReelsController _fakeReelsController;

        public Slot273FakeReelsComponent(IGameStateMachine<SpinResponse> stateMachine, Slot273FakeReelsController fakeReelsController, IEventAggregator eventAggregator)
        {
            _stateMachine = stateMachine;
            _fakeReelsController = fakeReelsController;
            _eventAggregator = eventAggregator;
        }
        
        public override void Subscribe()
        {
            base.Subscribe();
            // Rebuilding on init-game makes the fake reels match the feature bet from the first
            // spin, before any bet change is published.
            _stateMachine.GetInitGame().Entered += OnEntered;
            _stateMachine.GetEndFreeSpinToIdle().Triggered += OnFreeSpinsStateChanged;
            _stateMachine.GetEndOfFreeSpinsToBigWin().Triggered += OnFreeSpinsStateChanged;
            _stateMachine.GetEndOfFreeSpinsToMegaWin().Triggered += OnFreeSpinsStateChanged;
            _stateMachine.GetBeginFreeSpinToFreeSpin().Triggered += OnFreeSpinsStateChanged;
            // Registers this object for BetChanged messages through its IListener implementation,
            // so Handle is called for each published message.
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            _stateMachine.GetInitGame().Entered -= OnEntered;
            _stateMachine.GetEndFreeSpinToIdle().Triggered -= OnFreeSpinsStateChanged;
            _stateMachine.GetEndOfFreeSpinsToBigWin().Triggered -= OnFreeSpinsStateChanged;
            _stateMachine.GetEndOfFreeSpinsToMegaWin().Triggered -= OnFreeSpinsStateChanged;
            _stateMachine.GetBeginFreeSpinToFreeSpin().Triggered -= OnFreeSpinsStateChanged;
            _eventAggregator.RemoveListener(this);
            // The base unsubscribe runs last, the reverse of Subscribe, where the base runs first.
            base.Unsubscribe();
        }

        private void OnFreeSpinsStateChanged(Event obj)
        {
            _fakeReelsController.UpdateFakeReels();
        }

        private void OnEntered()
        {
            _fakeReelsController.UpdateFakeReels();
        }

        public void Handle(FeatureBetEvents.BetChanged message)
        {
            _fakeReelsController.UpdateFakeReels();
        }
    }
}
