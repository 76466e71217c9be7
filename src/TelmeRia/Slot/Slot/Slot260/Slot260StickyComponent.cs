/*
 * Watches for bet changes and for the first entry into the InitGame state, and hands both to
 * Slot260StickyIconsController together with the current stage's cancellation token. Initialize
 * must run before any BetChanged message arrives, because it seeds the stored bet id that Handle
 * compares against. Subscribe and Unsubscribe attach and detach the same two handlers, in reverse
 * order.
 */
using System;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.BetEvents;
using Monosyne.Fsm;
using Slots.Common;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot260
{
    internal class Slot260StickyComponent : SlotComponent, IListener<BetChanged>
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly GameFeatureManager _featureManager;
        private readonly IStageHolder _stageHolder;
        private readonly Slot260StickyIconsController _stickyIconsController;
        /// <summary>
        /// Bet id last passed on to the controller. Handle compares it with the feature manager's
        /// current BetId to tell a real change from a repeated message.
        /// </summary>
        private int _previousBetId;
        private readonly BaseState _initGame;

        public Slot260StickyComponent(IStageHolder stageHolder, IEventAggregator eventAggregator,
            GameFeatureManager featureManager, IGameStateMachine stm, Slot260StickyIconsController stickyIconsController)
        {
            _stageHolder = stageHolder;
            _featureManager = featureManager;
            _eventAggregator = eventAggregator;
            _stickyIconsController = stickyIconsController;

            // The state is looked up once, here, so Subscribe and Unsubscribe add and remove the
            // handler on the same instance.
            _initGame = stm.GetState<BaseState>("InitGame");
        }

        public override void Initialize()
        {
            base.Initialize();
            // Seeding from the current bet stops the first BetChanged for an unchanged bet from
            // triggering an icon swap.
            _previousBetId = _featureManager.BetId;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _eventAggregator.AddListener(this);
            _initGame.Entered += OnInitGame;
        }

        public override void Unsubscribe()
        {
            _initGame.Entered -= OnInitGame;
            _eventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        private void OnInitGame()
        {
            // The handler detaches itself, so it runs only on the first InitGame entry after each
            // Subscribe.
            _initGame.Entered -= OnInitGame;
            _stickyIconsController.OnSlotStartedProcess(_stageHolder.CurrentStage.StageCancellationToken);
        }

        public void Handle(BetChanged message)
        {
            // The message body is not read; the current bet always comes from the feature manager,
            // so repeated messages for one bet do nothing.
            if (_previousBetId == _featureManager.BetId)
            {
                return;
            }

            // The old id is copied before the field is overwritten. For example, stored 3 and
            // current 5 give the controller (3, 5) and leave 5 stored.
            var oldBetId = _previousBetId;
            _previousBetId = _featureManager.BetId;
            _stickyIconsController.OnChangeBetProcessAsync(oldBetId, _featureManager.BetId,
                _stageHolder.CurrentStage.StageCancellationToken);
        }
    }
}
