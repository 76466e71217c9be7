/*
 * Loads the jackpot popup during initialization, shows it as a modal when started, and finishes
 * with Unit.Nothing in either case. OnInitializeAsync creates the popup under the current stage's
 * cancellation token and selects its win state. If that is cancelled, _popup stays null and
 * OnStart completes without showing anything. The popup is disposed together with the controller.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.Jackpot;
using Monosyne;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot286.Popups.Jackpot
{
	public class Slot286JackpotPopupController : ControllerWithResultBase
	{
		private readonly Slot286JackpotDto _jackpotDto;
		private readonly SlotUiControlFactory _slotUiControlFactory;
		private readonly IStageHolder _stageHolder;
		private Slot286JackpotPopup _popup;

		public Slot286JackpotPopupController(
			IStageHolder stageHolder,
			SlotUiControlFactory uiControlFactory,
			Slot286JackpotDto jackpotDto)
		{
			_slotUiControlFactory = uiControlFactory;
			_stageHolder = stageHolder;
			_jackpotDto = jackpotDto;
		}

		protected override async Task OnInitializeAsync()
		{
			try
			{
				var token = _stageHolder.CurrentStage.StageCancellationToken;
				_popup = await _slotUiControlFactory.CreateAndInitializeAsync<Slot286JackpotPopup>(token);
				Utils.ThrowCanceledIfNull(_popup);
				// The event name comes from the enum's integer value, so a jackpot mode whose
				// value is 2 posts "win_2".
				_popup.Init($"win_{(int)_jackpotDto.JackpotMode}");
			}
			catch (OperationCanceledException)
			{
			}
		}

		/// <summary>
		/// Completes the controller even when there is no popup or its showing is cancelled, so the
		/// caller never waits forever.
		/// </summary>
		protected override async void OnStart()
		{
			if (_popup != null)
			{
				var stage = _stageHolder.CurrentStage;
				try
				{
					await stage.Screen.ShowModalPopupV3Async(_popup, stage.StageCancellationToken);
				}
				catch (OperationCanceledException)
				{
				}
			}
			Complete(Unit.Nothing);
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
			_popup?.Dispose();
		}
	}
}
