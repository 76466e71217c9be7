/*
 * Start popup controller that keeps the base free-spins start flow and only chooses the opening
 * state. Super free spins get the "freespins_super" custom state, and every other round gets the
 * default state. The super flag is copied from the DTO at construction.
 */
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.Start.Data;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.Start.Controllers
{
    public class Slot278FreeSpinsStartPopupController : FreeSpinsStartPopupControllerBase
    {
        private bool IsSuperFreeSpins { get; }

        public Slot278FreeSpinsStartPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, Slot278FreeSpinsStartDto startFreeSpinDto) : base(slotUiControlFactory, stageHolder, startFreeSpinDto)
        {
            IsSuperFreeSpins = startFreeSpinDto.IsSuperFreeSpins;
        }

        protected override void SetPopupShowState()
        {
            // A cancellation raised while switching state is swallowed, so the start flow
            // continues with the popup in whatever state it already had.
            try
            {
                if (IsSuperFreeSpins)
                {
                    Popup.ShowCustomState("freespins_super");
                }
                else
                {
                    Popup.ShowDefaultState();
                }
            }
            catch (System.OperationCanceledException)
            {
            }
        }
    }
}
