/*
 * Extends Slot205Builder's component set for Slot285. It switches the free-double-XP component and
 * the big-, mega- and super-win popups to state-machine versions, then adds a Slot285 sticky-icon
 * component.
 */
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Slot.Slot285.Sticky;
using Common = ZALVETIA.Common;

namespace TelmeRia.PririTix.Components
{
    public class Slot285Builder : Slot205Builder<Slot285BuilderModule>
    {
        public Slot285Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper.RemoveComponent<FreeDoubleXpComponent>();
            Bootstrapper.AddComponent<StateMachineFreeDoubleXpComponent>();

            // The super-win popup is positioned before MegaWinComponent. This call must therefore
            // come before the replacement below swaps MegaWinComponent out.
            Bootstrapper.InsertBefore<StateMachineShowExtraWinPopupComponent<Common.UI.UserInterface.Popups.ExtraWin.SuperWin.SuperWinPopup>, MegaWinComponent>();

            Bootstrapper.ReplaceComponent<BigWinComponent, StateMachineShowExtraWinPopupComponent<Common.UI.UserInterface.Popups.ExtraWin.BigWin.BigWinPopup>>()
                                .ReplaceComponent<MegaWinComponent, StateMachineShowExtraWinPopupComponent<Common.UI.UserInterface.Popups.ExtraWin.MegaWin.MegaWinPopup>>();

            Bootstrapper.AddComponent<Slot285StickyIconComponent>();
        }
    }
}
