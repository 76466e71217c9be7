/*
 * Adapts the scatter game selector to this slot. It builds a two-button Slot203ScatterPopup filled
 * from the current response, and it broadcasts the response's average bet before the base class
 * parses a selection. It starts free spins by writing the selected mode and count into the spin
 * response and sending a Start message. Once that message's awaiter completes, it sends an
 * UpdateCount and resumes the game state machine.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ScatterGameSelector.V3;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Slot.ScatterGameSelector;
using Slots.Common.StagesBase;
using TelmeRia.Slot.SlotCommon.Slot203;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core;

namespace TelmeRia.Slot.Slot.Slot203.ScatterGame
{
	internal class Slot203FreeSpinsSelectorComponent : ScatterGameSelectorComponent
	{
		private readonly Slot203Config _slotConfig;
	    private readonly Slot203Helper _slotHelper;

		public Slot203FreeSpinsSelectorComponent(
            Slot203Config slotConfig,
            Slot203Helper slotHelper, 
            IStageHolder stageHolder)
			: base(stageHolder)
		{
			_slotConfig = slotConfig;
		    _slotHelper = slotHelper;
		}

		protected override ScatterGameSelectorPopup CreateScatterPopup()
		{
			var popup = MachineEnvironment.SlotUiControlFactory.CreateAndInitialize<Slot203ScatterPopup>();
			popup.PostInitialize(CurrentResponse, _slotConfig, _slotHelper);

		    return popup;
		}

		protected override ScatterPopupConfigurationDto GetPopupConfiguration()
		{
			return new ScatterPopupConfigurationDto { ButtonCount = 2 };
		}

		protected override GameSelected ParseResponse(ScatterResponse response, int selectedId)
		{
		    MachineEnvironment.EventAggregator.SendMessageAsync(new Slot203Events.AverageBetChanged(response.AverageBet));
            return base.ParseResponse(response, selectedId);
		}

		protected override async void StartFreeSpins(GameSelected gameSelected, SpinResponse response)
		{
			// The selection's TotalWin is used as the free-spin count and truncated, so 7.0
			// becomes 7; the same value fills the current, total and feature counts.
			var count = (int) gameSelected.TotalWin;
            response.freeSpinModeId = gameSelected.SelectedInfo.Id;
            response.CurrentFreeSpins = count;
            response.TotalFreeSpins = count;
            response.FreeSpins.Count = count;
            response.FreeSpins.IsBegin = true;

            // One reference is taken before Start is sent, and the method continues only when
            // awaiter.Task completes, so UpdateCount and Resume run only after that.
            var awaiter = new Awaiter();
            awaiter.AddRef();

            MachineEnvironment.EventAggregator.SendMessage(new Start(awaiter, 0, response.TotalFreeSpins, response.CurrentFreeSpins, response.freeSpinModeId));
		    
            await awaiter.Task;

		    MachineEnvironment.EventAggregator.SendMessageAsync(new UpdateCount(response.TotalFreeSpins, response.TotalFreeSpins, 0));

            GameStateMachine.Resume();
        }
	}
}
