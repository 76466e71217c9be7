/*
 * Shows the tooltip popup at game start and whenever the info button is clicked. When the
 * init-game state is entered, it finds the "btn_jackpot" button, subscribes the click handler, and
 * shows the tooltip at once if the IsRegularSpins condition holds. Clicks are ignored while the
 * IsScatter condition holds. Each showing picks an active or inactive layout from the denomination
 * feature state and sends PopupIsOpened and PopupIsClosed around the popup.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

#pragma warning disable 618

namespace TelmeRia.Slot.Slot.Slot270.Popups
{
    public class Slot270TooltipPopupComponent : SlotComponent
    {
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDenominationFeatureStateProvider _featureStateProvider;
        private readonly Slot270TooltipPopupController _tooltipPopupController;
        private readonly IGameStateMachine<SpinResponse> _stm;
        private AbstractButtonNode _infoButton;
        private readonly IConditionProvider _conditionProvider;

        public Slot270TooltipPopupComponent(
            ISlotSceneProvider sceneProvider,
            IEventAggregator eventAggregator,
            IDenominationFeatureStateProvider featureStateProvider,
            Slot270TooltipPopupController tooltipPopupController,
            IGameStateMachine<SpinResponse> stm,
            IConditionProvider conditionProvider)
        {
            _sceneProvider = sceneProvider;
            _eventAggregator = eventAggregator;
            _featureStateProvider = featureStateProvider;
            _tooltipPopupController = tooltipPopupController;
            _stm = stm;
            _conditionProvider = conditionProvider;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            _stm.GetInitGame().ParamedEntered += OnSlotStarted;
        }

        public override void Unsubscribe()
        {
            // The button is found only in OnSlotStarted, so this line expects the init-game state
            // to have been entered before Unsubscribe.
            _infoButton.UnsubscribeOnClicked(ShowPopupOnInfoButtonClicked);

            _stm.GetInitGame().ParamedEntered -= OnSlotStarted;

            base.Unsubscribe();
        }
        
        /// <summary>
        /// Conditions are looked up by name on every call, so each start or click reads their
        /// current state.
        /// </summary>
        private bool IsRegularSpin()
            => _conditionProvider.GetCondition<ICondition>("IsRegularSpins").IsSatisfied();
        
        private bool IsScatter => _conditionProvider.GetCondition<ICondition>(nameof(IsScatter)).IsSatisfied();

        private void ShowPopupOnInfoButtonClicked()
        {
            if (IsScatter)
            {
                return;
            }

            ShowTooltipPopup();
        }

        private void OnSlotStarted(SpinResponse current, SpinResponse previous)
        {
            // The button is resolved from the slot scene here, once the game is initialized,
            // rather than in Subscribe.
            _infoButton = (_sceneProvider.SlotScene).FindById<AbstractButtonNode>("btn_jackpot");
            _infoButton.SubscribeOnClicked(ShowPopupOnInfoButtonClicked);

            if (IsRegularSpin())
            {
                ShowTooltipPopup();
            }
        }
        
        /// <summary>
        /// This method is async void, so callers return at the first await and do not wait for the
        /// tooltip to close.
        /// </summary>
        private async void ShowTooltipPopup()
        {
            // The layout name goes to the popup as its mode, and the state passed is always
            // "anim".
            var modeLayout = _featureStateProvider.IsDenominationFeatureActive() ? "active" : "inactive";

            _eventAggregator.SendMessage<SlotEvents.PopupIsOpened>();

            // Awaited, so PopupIsClosed is sent once the tooltip closes.
            await _tooltipPopupController.ShowPopupAsync("anim", modeLayout);

            _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
        }
    }
}
