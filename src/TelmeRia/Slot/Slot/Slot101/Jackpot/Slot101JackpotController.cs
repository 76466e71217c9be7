/*
 * Shows the slot 101 jackpot popup and then completes with no result. OnInitializeAsync creates
 * the popup and fills it with the prize pool and doubloon count from the parameters. OnStart shows
 * that popup modally on the current stage. Both steps take the current stage's cancellation token
 * and swallow cancellation, so Complete is still reached after the show call ends either way.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Shared;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot101.Jackpot
{
	public class Slot101JackpotController : ControllerWithResultBase
	{
		private readonly SlotUiControlFactory _slotUiControlFactory;
		private readonly IStageHolder _stageHolder;
		/// <summary>
		/// Assigned only in OnInitializeAsync; OnStart shows whatever instance is stored here.
		/// </summary>
		private Slot101JackpotPopup _popup;
		private readonly Slot101JackpotPopupParameters _parameters;

		public Slot101JackpotController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, Slot101JackpotPopupParameters parameters)
		{
			_slotUiControlFactory = slotUiControlFactory;
			_stageHolder = stageHolder;
			_parameters = parameters;
		}

		protected override async Task OnInitializeAsync()
		{
			try
			{
				var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;
				// The popup is created and initialized from its scene resource before any values
				// are written to it.
				_popup = await _slotUiControlFactory.CreateAndInitializeAsync<Slot101JackpotPopup>("slot/popups/jackpot/scene.object", cancellationToken);
				_popup.SetWin(_parameters.PrizePool);
				_popup.SetDoubloonsAmount(_parameters.DoubloonCount);
			}
			catch (OperationCanceledException)
			{
			}
		}

		protected override async void OnStart()
		{
			var stage = _stageHolder.CurrentStage;
			try
			{
				await stage.Screen.ShowModalPopupV3Async(_popup, stage.StageCancellationToken, null);
			}
			catch (OperationCanceledException)
			{
			}
			// Completes with no result only after the modal popup has been dismissed or its showing
			// cancelled.
			Complete(Monosyne.Unit.Nothing);
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
		}
	}
}
