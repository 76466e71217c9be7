/*
 * Chooses which custom state the free spins start popup shows, building on the shared start popup
 * controller; the UI factory, stage holder and start data go to the base class, and only the
 * condition provider is kept here.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Controllers;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot286.FreeSpins
{
    public class Slot286FreeSpinsStartPopupController : FreeSpinsStartPopupController
    {
        private readonly IConditionProvider _conditionProvider;

        public Slot286FreeSpinsStartPopupController(
            IConditionProvider conditionProvider,
            SlotUiControlFactory slotUiControlFactory,
            IStageHolder stageHolder,
            FreeSpinStartDto startFreeSpinDto)
            : base(slotUiControlFactory, stageHolder, startFreeSpinDto)
        {
            _conditionProvider = conditionProvider;
        }

        protected override void SetPopupShowState()
        {
            // The named condition is looked up and checked on every call, so its state at that
            // moment decides: satisfied shows "freespins_baby", otherwise "freespins_super".
            if (_conditionProvider.GetCondition<ICondition>("IsFreeSpins3x5Progression").IsSatisfied())
            {
                Popup.ShowCustomState("freespins_baby");
            }
            else
            {
                Popup.ShowCustomState("freespins_super");
            }
        }
    }
}
