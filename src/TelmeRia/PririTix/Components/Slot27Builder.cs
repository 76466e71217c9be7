/*
 * Adjusts the common state-machine component list for a single-engine slot. It removes popup
 * events, the wild activator and common extra wins, positions ExtraWinComponent relative to
 * ScaleComponent, and swaps the rate-us and free double XP components for alternate versions. It
 * then appends paytable, out-of-coins, scatter-game resume and free-spin-end popup components.
 */
using Autofac;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot1;

namespace TelmeRia.PririTix.Components
{
    public class Slot27Builder : CommonGameStateMachineBuilderNew<Slot27BuilderModule>
    {
        public Slot27Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper.RemoveComponent<PopupEventSenderComponent>()
                        .RemoveComponent<CommonWildActivatorComponent>()
                        .RemoveCommonExtraWinComponents();

            // Comes after the common extra-win removal, so ExtraWinComponent is positioned within
            // the already trimmed list.
            Bootstrapper.InsertAfter<ExtraWinComponent, ScaleComponent>();

            Bootstrapper.ReplaceComponent<RateUsComponent, NewRateUsComponent>()
                        .ReplaceComponent<FreeDoubleXpComponent, ShowFreeDoubleXpComponent>();

            Bootstrapper.AddComponent<PaytablePopupComponent>()
                        .AddComponent<OutOfCoinsComponent>()
                        .AddComponent<Slot1ScatterGameStateMachineResumeComponent>()
                        .AddComponent<FreeSpinsEndPopupComponent>();
        }
    }
}
