/*
 * Creates a popup through the UI control factory, lets the caller configure it, then shows it on
 * the current stage's screen and awaits its result. Cancellation at any step returns the result
 * type's default instead of throwing. A popup-closed event is sent whenever the call ends,
 * including after cancellation or another exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using Monosyne;
using Slots.Common;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Components.PopupsComponents
{
    public class SlotStagePopupController
    {
        private readonly IStageHolder _stageHolder;
        private readonly IEventAggregator _eventAggregator;
        private readonly SlotUiControlFactory _controlFactory;

        public SlotStagePopupController(IEventAggregator eventAggregator, IStageHolder stageHolder, SlotUiControlFactory controlFactory)
        {
            _eventAggregator = eventAggregator;
            _controlFactory = controlFactory;
            _stageHolder = stageHolder;
			
        }

        public async Task<TResult> ShowNewPopupV3Async<TPopup, TResult>(Action<TPopup> configureAction,
            CancellationToken token)
            where TPopup : PopupV3Layout<TResult>
        {
			try
			{
				var popup = await _controlFactory.CreateAndInitializeAsync<TPopup>(token);
				configureAction(popup);
				// Checked after configuration, so a cancelled call never shows the popup.
				token.ThrowIfCancellationRequested();
				return await _stageHolder.CurrentStage.Screen.ShowPopupV3Async<TResult>(popup, token);
			}
			catch (OperationCanceledException)
			{
                return default(TResult);
			}
			finally
			{
				_eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
			}
		}

        /// <summary>
        /// Overload for popups that return no result.
        /// </summary>
        public Task ShowNewPopupV3Async<TPopup>(Action<TPopup> configureAction,
            CancellationToken token)
            where TPopup : PopupV3Layout<Unit> => ShowNewPopupV3Async<TPopup, Unit>(configureAction, token);
    }
}
