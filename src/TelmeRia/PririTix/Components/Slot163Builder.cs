/*
 * Configures Slot163 on the multi-engine state-machine builder by editing the component list the
 * base builds. It removes the common wild activator and moves the footer before the footer sound.
 * It inserts Slot163 components after ScaleComponent, after the popup event sender and after
 * ReelsTouchAreaComponent, and places the coffin component after FreeSpinAnimationComponent.
 */
using TelmeRia.Core.Lines;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot163;
using TelmeRia.Slot.Slot.Slot163.MonsterBook;
using TelmeRia.Slot.Slot.Slot163.ProgressiveChest;
using TelmeRia.Slot.Slot.Slot163.RandomWild;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.SlotCommon.Slot163;

namespace TelmeRia.PririTix.Components
{
    public class Slot163Builder : MultiEngineGameStateMachineIocBuilder<TelmeRia.Slot.BootstrapperModules.Slot163BuilderModule>
    {
        public Slot163Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Must run first: every anchor used below, FreeSpinAnimationComponent included, is not
            // added in this method.
            base.AddComponentsInternal();
            // The run after ReelsTouchAreaComponent is one chain of eight components, from the
            // total-win animation to the monster book. Each is anchored on the one before it, so
            // their written order is their final order.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<Slot163RequestHelperComponent, PopupEventSenderComponent>()
                .InsertAfter<TotalWinAnimationComponent, ReelsTouchAreaComponent>()
                .InsertAfter<MultiEngineIconsDrawOrderComponent, TotalWinAnimationComponent>()
                .InsertAfter<Slot163JackpotComponent, MultiEngineIconsDrawOrderComponent>()
                .InsertAfter<AlternativeAutoSpinsSoundComponent, Slot163JackpotComponent>()
                .InsertAfter<AdditionalFreeSpinsBgComponent, AlternativeAutoSpinsSoundComponent>()
                .InsertAfter<Slot163JackpotTooltipComponent, AdditionalFreeSpinsBgComponent>()
                .InsertAfter<Slot163ProgressiveChestComponent, Slot163JackpotTooltipComponent>()
                .InsertAfter<Slot163MonsterBookComponent, Slot163ProgressiveChestComponent>()
                .InsertAfter<Slot163CoffinComponent, FreeSpinAnimationComponent>();
        }
    }
}
