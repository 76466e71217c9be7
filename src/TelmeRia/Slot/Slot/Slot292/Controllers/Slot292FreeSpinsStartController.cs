/*
 * Runs the start of free spins for this slot. It reads the start data once, shows the start popup
 * with it and waits for the popup to finish. It then sends a popup-closed message followed by a
 * Started event built from that same data.
 */
namespace TelmeRia.Slot.Slot.Slot292.Controllers
{
	using TelmeRia.Shared.Popups;
	using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Controllers;
	using TelmeRia.Shared.Slot.Events;
	using TelmeRia.Slot.Slot.Slot292.FreeSpins;
	using TelmeRia.Core.EventArgs.FreeSpins;
	using TelmeRia.Shared.Slot.FreeSpinsLogic;
	using Monosyne;
	using Slots.Common;
	using Slots.Common.BlockingAction;
	using System.Threading;
	using System.Threading.Tasks;
	
	public class Slot292FreeSpinsStartController : IFreeSpinStartController
	{
		private readonly IMachineOpenPopupManager _popupManager;
		private readonly IEventAggregator _eventAggregator;
		private readonly Slot292FreeSpinsStartDataProvider _dataProvider;

		public Slot292FreeSpinsStartController(IMachineOpenPopupManager popupManager, IEventAggregator eventAggregator, Slot292FreeSpinsStartDataProvider dataProvider)
		{
			_popupManager = popupManager;
			_eventAggregator = eventAggregator;
			_dataProvider = dataProvider;
		}

		public async Task ShowPopupAsync(CancellationToken token)
		{
			var dto = _dataProvider.GetData();
			await _popupManager.OpenPopupAsync<Slot292FreeSpinsStartPopupController, Slot292FreeSpinsStartDto, Unit>(dto, token, BlockingActionCommandType.SlotPopupFreeSpins, true);
			// Both messages are sent only after the popup task completes; if it is cancelled or
			// throws, neither is sent.
			_eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();

			// Started reuses the dto read before the popup, so it carries the same counts the
			// popup displayed.
			_eventAggregator.SendMessage(new Started(dto.CurrentFreeSpins, dto.TotalFreeSpins, dto.FreeSpinsAmount, dto.FreeSpinModeId));
		}
	}
}
