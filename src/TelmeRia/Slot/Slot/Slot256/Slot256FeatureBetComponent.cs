/*
 * Ties the feature-bet indicator to the game's init state and to Enable messages. The first time
 * the init-game state is entered, the component detaches its handler and takes one of two paths.
 * If the start condition is not satisfied, it opens the selection popup and turns on the
 * indicator's click events. Otherwise it publishes an Enable message carrying the bet manager's
 * stored flag. Handle(Enable) copies that flag onto both the indicator and the bet manager, and
 * each indicator press opens the popup again.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Slot.Slot256.FeatureBet;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using Slots.Common;
using System;
using System.Threading.Tasks;
using static TelmeRia.Slot.Components.FeatureBet.FeatureBetEvents;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using Slots.Common.StagesBase;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot256
{
    internal class Slot256FeatureBetComponent : FeatureBetComponent<IFeatureBetIndicator>, IListener<Enable>
    {
        private readonly Slot256FeatureBetController _featureBetController;
        private readonly Slot256BetManager _betManager;
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly IEventPublisher _eventPublisher;
        private readonly IStageHolder _stageHolder;

        public Slot256FeatureBetComponent(
            IConditionProvider conditionProvider,
            Slot256FeatureBetController featureBetController,
            Slot256BetManager betManager,
            IGameStateMachine<SpinResponse> stm,
            IEventPublisher eventPublisher,
            IStageHolder stageHolder)
            : base(conditionProvider)
        {
            _featureBetController = featureBetController;
            _betManager = betManager;
            _stm = stm;
            _eventPublisher = eventPublisher;
            _stageHolder = stageHolder;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            _stm.GetInitGame().Entered += OnInitialize;
        }

        public override void Unsubscribe()
        {
            _stm.GetInitGame().Entered -= OnInitialize;

            base.Unsubscribe();
        }

        private void OnInitialize()
        {
            // The handler detaches itself at once, so the init branch runs a single time even if
            // the init state is entered again; the later removal in Unsubscribe then has nothing
            // to remove.
            _stm.GetInitGame().Entered -= OnInitialize;

            if (!OnStartCondition.IsSatisfied())
            {
                // This call is not awaited, so it runs only up to its first await and returns. The
                // indicator is therefore enabled while the popup is still showing.
                ShowSelectionPopupAsync();
                EnableIndicator();
            }
            else
            {
                // The stored flag is published rather than applied here, so every Enable listener
                // picks it up. That includes this class's Handle, if it is registered as a
                // listener.
                _eventPublisher.SendMessage(new Enable(_betManager.IsFeatureBetEnabled));
            }
        }

        protected override void OnIndicatorPressed()
        {
            ShowSelectionPopupAsync();
        }

        private async Task ShowSelectionPopupAsync()
        {
            try
            {
                // The popup is bound to the current stage's token, so leaving the stage cancels
                // it. The cancellation is swallowed because callers discard this task and never
                // observe its exceptions.
                await _featureBetController.ShowSelectionPopupAsync(_stageHolder.CurrentStage.StageCancellationToken);
            }
            catch (OperationCanceledException) { }
        }

        protected override IFeatureBetIndicator CreateFeatureBetIndicator()
        {
            return _featureBetController.Indicator;
        }

		protected override void EnableIndicator()
		{
			_featureBetController.EnableIndicatorEvents(true);
		}

		protected override void DisableIndicator()
		{
			_featureBetController.EnableIndicatorEvents(false);
		}

		public void Handle(Enable message)
		{
			// The view and the bet manager are updated together from the same message, so the
			// indicator's look and the bet state stay in step.
			_featureBetController.Indicator.IsEnabled = message.IsEnabled;
			_betManager.IsFeatureBetEnabled = message.IsEnabled;
		}
	}
}
