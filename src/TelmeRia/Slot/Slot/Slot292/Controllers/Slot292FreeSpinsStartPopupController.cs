/*
 * Chooses which visual state the free-spins start popup shows, from two flags copied out of the
 * start data at construction. All other popup behaviour comes from the base controller.
 */
namespace TelmeRia.Slot.Slot.Slot292.Controllers
{
	using TelmeRia.Shared;
	using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
	using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;
	using TelmeRia.Slot.Slot.Slot292.FreeSpins;
	using Slots.Common.StagesBase;

	public class Slot292FreeSpinsStartPopupController : FreeSpinsStartPopupControllerBase
	{
		private bool IsSuperFreeSpins { get; }
		private bool IsFreeSpinsRetrigger { get; }

		public Slot292FreeSpinsStartPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder,
			Slot292FreeSpinsStartDto startFreeSpinDto)
			: base(slotUiControlFactory, stageHolder, startFreeSpinDto)
		{
			IsSuperFreeSpins = startFreeSpinDto.IsSuperFreeSpins;
			IsFreeSpinsRetrigger = startFreeSpinDto.IsFreeSpinsRetrigger;
		}

		protected override void SetPopupShowState()
		{
			// Super takes priority: a start that is both super and a retrigger shows the custom
			// "freespins_super" state, not the additional-spins state.
			if(IsSuperFreeSpins)
				Popup.ShowCustomState("freespins_super");
			else if (IsFreeSpinsRetrigger) 
				Popup.ShowAdditionalFreeSpinsState();
			else
				Popup.ShowDefaultState();
		}
	}
}
