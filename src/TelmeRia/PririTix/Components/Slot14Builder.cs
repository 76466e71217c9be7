/*
 * Adjusts the dynamic base builder's components for Slot14BuilderModule in three ordered steps
 * after the inherited registration: removals, then replacements and one insert, then additions.
 * The popup event sender and the common extra-win components are removed. The rate-us and
 * free-double-xp components are swapped for NewRateUsComponent and ShowFreeDoubleXpComponent.
 * Paytable, out-of-coins, free-spins-end popup, scatter resume and free-spins sound components are
 * added.
 */
using Autofac;
using TelmeRia.Shared.PririTix.Components;
using BuilderModules = TelmeRia.Slot.BootstrapperModules;

using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using SlotCommon = TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot14Builder : DynamicGameStateMachineIocBuilder<BuilderModules.Slot14BuilderModule>
    {
        public Slot14Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper
                .RemoveComponent<Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
                .RemoveCommonExtraWinComponents();

            // Argument order differs between calls here. ReplaceComponent names the existing
            // component first and its substitute second, while InsertAfter names the new component
            // first and its anchor, ScaleComponent, second.
            Bootstrapper
                .ReplaceComponent<Shared.Slot.ExtraWinsComponents.RateUsComponent, NewRateUsComponent>()
                .ReplaceComponent<Shared.Slot.ExtraWinsComponents.FreeDoubleXpComponent, ShowFreeDoubleXpComponent>()
                .InsertAfter<ExtraWinComponent, ScaleComponent>();

            Bootstrapper
                .AddComponent<SlotCommon.AlternativeCustomFreeSpinsBgSoundComponent>()
                .AddComponent<Slot.Slot.Slot1.Slot1ScatterGameStateMachineResumeComponent>()
                .AddComponent<PaytablePopupComponent>()
                .AddComponent<OutOfCoinsComponent>()
                .AddComponent<FreeSpinsEndPopupComponent>();
        }
    }
}
