/*
 * Drives the game-selection popup. It opens the popup automatically when the init-game state
 * exits, if a per-session condition holds, and again on each click of the scene's select button.
 * Each time it shows the popup with the current mode, switches the base game if a different mode
 * comes back, and then hides it. The button is looked up lazily, and that first lookup also wires
 * the idle state's Exited and Entering events to Hold and Release on one HoldAction, which
 * auto-spin Start and End messages drive too, to disable and enable the button. A running flag
 * allows one popup flow at a time, and Dispose detaches the subscriptions.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot280.Events;
using TelmeRia.Slot.Slot.Slot280.SelectGame.Popup;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Helpers;
using Slots.Common.StagesBase;
using AutoSpinEvents = TelmeRia.Slot.Events.AutoSpinEvents;

namespace TelmeRia.Slot.Slot.Slot280.SelectGame
{
    class Slot280SelectGameController : 
        IDisposable,
		IListener<AutoSpinEvents.Start>,
		IListener<AutoSpinEvents.End>
    {
        private readonly IStageHolder _stageHolder;
        private readonly ISpinStopFooter _footer;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly Slot280BaseGameModeHolder _baseGameModeHolder;
        private readonly ISlot280SlotSwitcherController _slotSwitcher;
        private readonly IEventAggregator _eventAggregator;
        private readonly IGameStateMachine<SpinResponse> _stm;
        /// <summary>
        /// Built with the disable callback first and the enable callback second. Hold comes from
        /// idle exit and auto-spin start, and Release comes from idle entry and auto-spin end.
        /// </summary>
        private readonly HoldAction _enableAction;
        private readonly ICondition _firstTimeSlotOpening;

        private readonly Lazy<AbstractNode> _popupHolder;
        /// <summary>
        /// Scene lookups wait until first use. The button's factory also subscribes to its click
        /// and to the idle-state events, so that wiring exists only after something first reads the
        /// button.
        /// </summary>
        private readonly Lazy<ButtonNode> _selectGameButton;

        private Slot280SelectGamePopup _popup;
        /// <summary>
        /// Stays set for the whole of one popup flow, so a click during the init-time popup, or a
        /// second click, is ignored instead of starting an overlapping flow.
        /// </summary>
        private bool _isPopupFlowRunning;

        public Slot280SelectGameController(
            IStageHolder stageHolder,
            ISpinStopFooter footer,
            ISlotSceneProvider slotSceneProvider,
            SlotUiControlFactory slotUiControlFactory,
            Slot280BaseGameModeHolder baseGameModeHolder,
            ISlot280SlotSwitcherController slotSwitcher,
            IEventAggregator eventAggregator,
            IGameStateMachine<SpinResponse> stm,
            IConditionProvider conditionProvider)
        {
            _stageHolder = stageHolder;
            _footer = footer;
            _slotSceneProvider = slotSceneProvider;
            _slotUiControlFactory = slotUiControlFactory;
            _baseGameModeHolder = baseGameModeHolder;
            _slotSwitcher = slotSwitcher;
            _eventAggregator = eventAggregator;
            _eventAggregator.AddListener(this);
            _stm = stm;
            _enableAction = new HoldAction(DisableSelectGameButton, EnableSelectGameButton);
            _popupHolder = new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("select_popup_holder"));
            _selectGameButton = new Lazy<ButtonNode>(GetButtonAndSubscribe);
            _firstTimeSlotOpening = conditionProvider.GetCondition<ICondition>("IsFirstTimePerSessionOpened");
            // The automatic popup is triggered from here, once the init-game state has been left.
            _stm.GetInitGame().Exited += OnSlotInit;
        }

        private ButtonNode GetButtonAndSubscribe()
        {
            var selectGameButton = _slotSceneProvider.SlotScene.FindById<ButtonNode>("select_button");
            selectGameButton.Clicked += OnSelectGameClicked;
            _stm.GetIdle().Exited += _enableAction.Hold;
            _stm.GetIdle().Entering += _enableAction.Release;
            return selectGameButton;
        }

        private void EnableSelectGameButton()
        {
            _selectGameButton.Value.Disabled = false;
        }

        private void DisableSelectGameButton()
        {
            _selectGameButton.Value.Disabled = true;
        }

        /// <summary>
        /// Reading Value here can be the first access, which runs the scene lookup and the
        /// subscriptions in GetButtonAndSubscribe.
        /// </summary>
        public void SetSelectGameButtonVisible(bool isVisible)
        {
            _selectGameButton.Value.Hidden = !isVisible;
        }

		public void Handle(AutoSpinEvents.Start message)
	    {
		    _enableAction.Hold();
	    }

	    public void Handle(AutoSpinEvents.End message)
		{
			_enableAction.Release();
		}

        /// <summary>
        /// async void because it is an event handler; cancellation is absorbed inside
        /// OpenSelectGamePopupAsync.
        /// </summary>
        private async void OnSlotInit()
        {
            if (_firstTimeSlotOpening.IsSatisfied())
            {
                await OpenSelectGamePopupAsync();
            }
        }

        private async void OnSelectGameClicked()
        {
            await OpenSelectGamePopupAsync();
        }

        private async Task OpenSelectGamePopupAsync()
        {
            if (_isPopupFlowRunning)
            {
                return;
            }
            _isPopupFlowRunning = true;
            try
            {
                // The token belongs to the stage that is current when the flow starts, so
                // cancelling that stage ends the flow, and the OperationCanceledException is
                // swallowed below.
                CancellationToken token = _stageHolder.CurrentStage.StageCancellationToken;
                await ShowSelectGamePopupAsync(token);
            }
            catch (OperationCanceledException){}
            finally
            {
                // Reset in finally so a cancelled or failed flow cannot leave the guard set and
                // block later clicks.
                _isPopupFlowRunning = false;
            }
        }

        private async Task ShowSelectGamePopupAsync(CancellationToken token)
        {
            // Checked before any UI change, so a flow started on an already cancelled stage
            // changes nothing.
            token.ThrowIfCancellationRequested();
            _footer.ToBusySpin();
            // Not awaited; the flow goes on without waiting for Touch listeners.
            _eventAggregator.SendMessageAsync<Touch>();
            // The popup is created and attached to the holder once, then reused for every later
            // show.
            if (_popup == null)
            {
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<Slot280SelectGamePopup>(token)
                                                    .WithCancellation(token);
                Utils.ThrowCanceledIfNull(_popup);

                _popupHolder.Value.AddChild(_popup);
            }
            // Seeded with the current mode before showing; ShowAsync then yields the mode that was
            // picked.
            _popup.SetMode(_baseGameModeHolder.CurrentMode);
            Slot280GameMode mode = await _popup.ShowAsync(token).WithCancellation(token);
            // Picking the mode that is already active skips the switch and the GameModeChanged
            // message, and the popup is only hidden.
            if (_baseGameModeHolder.CurrentMode != mode)
            {
                _slotSwitcher.ActivateBaseGame(mode);
                _eventAggregator.SendMessageAsync<Slot280Events.GameModeChanged>();
            }
            await _popup.HideAsync(token).WithCancellation(token);
            // Reached only without cancellation; a cancellation during show or hide skips
            // returning the footer to idle.
            _footer.ToIdleSpin();
        }

        public void Dispose()
        {
            // Guarded so disposing never forces the scene lookup just to unsubscribe.
            if (_selectGameButton.IsValueCreated)
            {
                _selectGameButton.Value.Clicked -= OnSelectGameClicked;
            }

            _stm.GetIdle().Exited -= _enableAction.Hold;
            _stm.GetIdle().Entering -= _enableAction.Release;
            _stm.GetInitGame().Exited -= OnSlotInit;
            _eventAggregator.RemoveListener(this);
        }
    }
}
