/*
 * Configures Slot119 on the multi-engine builder. The generic form takes the module as a type
 * parameter, and the non-generic subclass fixes it to Slot119BuilderModule. After the base list is
 * built, it drops the shared wild activator and moves the footer ahead of its sound component. It
 * then inserts three anchored runs: landing and jackpot after ScaleComponent, total-win animation
 * after PopupEventSenderComponent, and progressive, draw order, sounds and tooltip after
 * ReelsTouchAreaComponent.
 */
using ZALVETIA.Common;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Slot.Components.InnerTickableJackpot;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Slot.Slot119;
using TelmeRia.Slot.Slot.Slot119.FreeSpins;
using TelmeRia.Slot.Slot.Slot119.Jackpot;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot119;
using Monosyne.Scene;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.PririTix.Components
{
    public class Slot119Builder<TModule> : MultiEngineGameStateMachineIocBuilder<TModule>
        where TModule : MultiEngineComponentsBuilderModule, new()
    {
        public Slot119Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>();

            Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();
            // Within each run, every call anchors on the type placed by the call before it, so
            // reordering lines inside a run breaks placement. The runs themselves do not depend on
            // each other.
            Bootstrapper
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<Slot119JackpotComponent, CompositeLandingAnimatorComponent>()
                .InsertAfter<TotalWinAnimationComponent, PopupEventSenderComponent>()
                .InsertAfter<Slot119ProgressiveComponent, ReelsTouchAreaComponent>()
                .InsertAfter<MultiEngineIconsDrawOrderComponent, Slot119ProgressiveComponent>()
                .InsertAfter<RandomSlotSoundsComponent, MultiEngineIconsDrawOrderComponent>()
                .InsertAfter<InfoTooltipComponent, RandomSlotSoundsComponent>();
        }
    }

    public class Slot119Builder : Slot119Builder<Slot119BuilderModule>
    {
        public Slot119Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}
