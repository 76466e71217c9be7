/*
 * Shows jackpot values on a panel and reacts to jackpot wins reported by the jackpot data items.
 * Initialize builds the panel items from the data provider and the slot scene, then subscribes to
 * each data item's Won event; Deinitialize removes those handlers. Each time the state machine
 * enters its stop state, the win flag is cleared, jackpot data is refreshed, and respin lights are
 * shown if the previous response still had respins. A win outside respins updates the footer win,
 * shows the jackpot popup and then resets that jackpot.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.Slot.Slot253.Jackpot;
using TelmeRia.Slot.Slot.Slot253.Respin;
using Monosyne.Scene.V2.Components;
using Monosyne.Scene.V3;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using System;
using Autofac;
using TelmeRia.Slot.Slot.Slot269.Respin;

namespace TelmeRia.Slot.Slot.Slot269.Jackpot
{
	public class Slot269JackpotComponent : SlotComponent
	{
		private readonly ISlot253WinUpdater _updater;
		private readonly IStageHolder _stageHolder;
		private readonly ISlotSceneProvider _sceneProvider;
		private readonly IJackpotDataProvider _dataProvider;

		private readonly IGameStateMachine<SpinResponse> _stm;
		private readonly ILastJackpotWonProvider _lastJackpot;

		private readonly IResponseProvider<SpinResponse> _response;

		private readonly IRespinLightsController _lightsController;

		private readonly IJackpotPanel<Slot253JackpotPanelItem> _panel;

		private readonly ISlot269RespinPopupController _popupController;

		/// <summary>
		/// Set by the first Won event handled after a stop, so later Won events before the next
		/// stop are ignored. Only OnStop clears it.
		/// </summary>
		private bool _wasJackpotWon;

		public Slot269JackpotComponent(
			IJackpotDataProvider dataProvider,
			IJackpotPanel<Slot253JackpotPanelItem> panel,
			ISlotSceneProvider sceneProvider,
			IResponseProvider<SpinResponse> response,
			ILastJackpotWonProvider lastJackpot,
			IGameStateMachine<SpinResponse> stm,
			ISlot269RespinPopupController popupController,
			IRespinLightsController lightsController,
			ISlot253WinUpdater updater,
			IStageHolder stageHolder)
		{
			_stm = stm;
			_panel = panel;
			_updater = updater;
			_stageHolder = stageHolder;
			_response = response;

			_lastJackpot = lastJackpot;
			_dataProvider = dataProvider;
			_sceneProvider = sceneProvider;
			
			_popupController = popupController;
			_lightsController = lightsController;
		}

		public override void Subscribe()
		{
			base.Subscribe();
			_stm.GetStop().Entered += OnStop;
		}

		public override void Unsubscribe()
		{
			_stm.GetStop().Entered -= OnStop;
			base.Unsubscribe();
		}
		
		public override void Initialize()
		{
			base.Initialize();

			var builder = new Slot253JackpotPanelBuilder(_dataProvider, _sceneProvider.SlotScene);
			var items = builder.Build();

			foreach (var item in items)
			{
				_panel.AddItem(item);
			}
			foreach (var item in _dataProvider.Items)
			{
				item.Won += OnJackpotWon;
			}
		}

		private void OnStop()
		{
			_wasJackpotWon = false;
			_dataProvider.Update();

			// Reads the previous response, not the current one. Respin lights are shown only when
			// that response reports a respin count above zero.
			if (_response.Previous.ReSpinCount > 0)
			{
				_lightsController.ShowLights();
			}
		}

		private void OnJackpotWon(IJackpotItem item)
		{
			if (_wasJackpotWon)
			{
				return;
			}
			_lastJackpot.SetJackpot(item.Id, item.WinAmount);

			// During respins a win only records the last jackpot here. The popup path runs only
			// when the previous response had zero respins, yet the flag below is set in both
			// cases.
			if (_response.Previous.ReSpinCount == 0)
			{
				WonJackpotWithoutRespin(item);
			}

			_wasJackpotWon = true;
		}

		/// <summary>
		/// Runs as async void, so OnJackpotWon returns before the popup closes and nothing awaits
		/// or observes this work.
		/// </summary>
		private async void WonJackpotWithoutRespin(IJackpotItem item)
		{
			_updater.UpdateWin();

			try
			{
				await _popupController.ShowJackpotPopupAsync(item.Id,
					_stageHolder.CurrentStage.StageCancellationToken);

				// Reached only after the popup finishes. If the stage token cancels the popup, the
				// recalculation and ClearJackpot are both skipped and the recorded last jackpot
				// stays set.
				_dataProvider.GetJackpotItemById(item.Id)
					.Recalculate(item.Multiplier, 0, item.TotalBet);

				_lastJackpot.ClearJackpot();
			}
			catch (OperationCanceledException)
			{
			}
		}

		public override void Deinitialize()
		{
			foreach (var item in _dataProvider.Items)
			{
				item.Won -= OnJackpotWon;
			}

			base.Deinitialize();
		}

		public override void Dispose()
		{
			_panel?.Dispose();
			base.Dispose();
		}
	}
}
