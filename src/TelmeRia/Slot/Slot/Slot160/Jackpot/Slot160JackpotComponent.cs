/*
 * Slot160's jackpot component reuses the Slot137 jackpot component and changes only one thing: the
 * mega jackpot check, which here returns true whatever the bet.
 */
using TelmeRia.Core.BaseGame.MachineEnvironment;
using TelmeRia.Shared.Popups;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Slot.Slot137.Jackpot;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot160.Jackpot
{
    internal class Slot160JackpotComponent : Slot137JackpotComponent
    {
        /// <summary>
        /// All four dependencies go to the Slot137 base unchanged, and no state of its own is kept.
        /// </summary>
        public Slot160JackpotComponent(IJackpotConfig slotConfig, IDenominationHelper denominationHelper,
            IMachineOpenPopupManager machineOpenPopupManager, IStageHolder stageHolder) :
            base(slotConfig, denominationHelper, machineOpenPopupManager, stageHolder)
        {
        }

        /// <summary>
        /// The mega jackpot counts as active at every bet, so the bet is ignored.
        /// </summary>
        protected override bool IsMegaActive(double bet)
        {
            return true;
        }
    }
}
