/*
 * Configures the Slot205 game on the dynamic state-machine builder rather than the multi-engine
 * one. Namespace aliases keep the environment, footer and common component types apart from the
 * Slot205 types in the long chain. The generic builder does the work, and the non-generic class
 * binds it to Slot205BuilderModule.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
using Footer = TelmeRia.Slot.Footer;
using SlotCommon = TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Closed form over Slot205BuilderModule that adds nothing beyond fixing the module type.
    /// </summary>
    public class Slot205Builder : Slot205Builder<Slot205BuilderModule>
    {
        public Slot205Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }
    }

    /// <summary>
    /// TModule must derive from DynamicGameStateMachineBuilderModule and be constructible with
    /// new().
    /// </summary>
    public class Slot205Builder<TModule> : DynamicGameStateMachineIocBuilder<TModule> where TModule : DynamicGameStateMachineBuilderModule, new()
    {
        public Slot205Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // Removed as its own statement after the base setup, before the chain below moves
            // anything.
            Bootstrapper.RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>();

            // The chain has three anchored runs. The nudging, wheel feature, jackpot, free-spin
            // balance, scatter selector and progressive components follow BaseGameLogicComponent
            // in that order. The landing components follow ScaleComponent. The tooltip, info
            // panel, draw order and three sound components follow ReelsTouchAreaComponent. Within
            // each run every insertion anchors on the previous line's type, so adding a component
            // in the middle means changing the next line's anchor.
            Bootstrapper
                .MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>()
                .InsertAfter<Slot.Slot.Slot205.Nudging.Slot205NudgingComponent, EnvironmentComponents.BaseGameLogicComponent>()
                .InsertAfter<Slot.Slot.Slot205.Bugs.Slot205WheelFeatureDataComponent, Slot.Slot.Slot205.Nudging.Slot205NudgingComponent>()
                .InsertAfter<Slot.Slot.Slot205.Bugs.Slot205WheelFeatureComponent, Slot.Slot.Slot205.Bugs.Slot205WheelFeatureDataComponent>()
                .InsertAfter<Slot.Slot.Slot205.Jackpot.Slot205JackpotComponent, Slot.Slot.Slot205.Bugs.Slot205WheelFeatureComponent>()
                .InsertAfter<Slot.Slot.Slot205.FreeSpin.Slot205FreeSpinsUpdatedBalanceComponent, Slot.Slot.Slot205.Jackpot.Slot205JackpotComponent>()
                .InsertAfter<Slot.Slot.Slot205.Slot205ScatterSelectorComponent, Slot.Slot.Slot205.FreeSpin.Slot205FreeSpinsUpdatedBalanceComponent>()
                .InsertAfter<Slot.Slot.Slot205.Slot205ProgressiveComponent, Slot.Slot.Slot205.Slot205ScatterSelectorComponent>()
                .InsertAfter<Slot.Components.LandingAnimator.LandedIconComponent, ScaleComponent>()
                .InsertAfter<Slot.Components.LandingAnimator.CompositeLandingAnimatorComponent, Slot.Components.LandingAnimator.LandedIconComponent>()
                .InsertAfter<Slot.Slot.Slot151.Jackpot.Slot151TooltipComponent, EnvironmentComponents.ReelsTouchAreaComponent>()
                .InsertAfter<Slot.Slot.Slot205.Slot205InfoPanelComponent, Slot.Slot.Slot151.Jackpot.Slot151TooltipComponent>()
                .InsertAfter<SlotCommon.DefaultIconsDrawOrderComponent, Slot.Slot.Slot205.Slot205InfoPanelComponent>()
                .InsertAfter<SlotCommon.WelcomeSoundComponent, SlotCommon.DefaultIconsDrawOrderComponent>()
                .InsertAfter<SlotCommon.RandomSlotSoundsComponent, SlotCommon.WelcomeSoundComponent>()
                .InsertAfter<SlotCommon.AlternativeFreeSpinsBgSoundComponent, SlotCommon.RandomSlotSoundsComponent>()
            ;
        }
    }
}
