/*
 * Defines a generic builder that edits the dynamic base builder's components, and a non-generic
 * Slot144Builder that closes it over Slot144BuilderModule. After the inherited registration, it
 * removes the common wild activator and moves the footer ahead of its sound component. It then
 * places thirteen components with InsertAfter, most of them in one chain where each call anchors
 * on the component the previous call inserted.
 */
using TelmeRia.Shared.PririTix.Components;
using Autofac;
using BuilderModules = TelmeRia.Slot.BootstrapperModules;
using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
using Footer = TelmeRia.Slot.Footer;
using SlotCommon = TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// T must derive from DynamicGameStateMachineBuilderModule and have a parameterless
    /// constructor. The edits below do not depend on T, so any module meeting that constraint gets
    /// the same edits.
    /// </summary>
    public class Slot144Builder<T> : DynamicGameStateMachineIocBuilder<T> where T : Shared.BootstrapperModules.DynamicGameStateMachineBuilderModule, new()
    {
        public Slot144Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper.RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>();

            Bootstrapper.MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>();

            // Three anchors start the runs. ScaleComponent takes the two landing animators,
            // PopupEventSenderComponent takes the upper-ordered draw order, and
            // ReelsTouchAreaComponent heads a ten-call chain. That chain gives ReelsTouchArea,
            // TotalWinAnimation, RandomSlotSounds, Slot144Jackpot, Slot144QuickHitAnimation and so
            // on through to Slot144WildIconAnimation.
            Bootstrapper.InsertAfter<Slot.Components.LandingAnimator.LandedIconComponent, EnvironmentComponents.ScaleComponent>()
                .InsertAfter<Slot.Components.LandingAnimator.CompositeLandingAnimatorComponent, Slot.Components.LandingAnimator.LandedIconComponent>()
                .InsertAfter<Shared.Slot.Components.DrawOrder.UpperOrderedIconsDrawOrderComponent, Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
                .InsertAfter<SlotCommon.TotalWinAnimationComponent, EnvironmentComponents.ReelsTouchAreaComponent>()
                .InsertAfter<SlotCommon.RandomSlotSoundsComponent, SlotCommon.TotalWinAnimationComponent>()
                .InsertAfter<Slot.Slot.Slot144.Slot144JackpotComponent, SlotCommon.RandomSlotSoundsComponent>()
                .InsertAfter<Slot.Slot.Slot144.Slot144QuickHitAnimationComponent, Slot.Slot.Slot144.Slot144JackpotComponent>()
                .InsertAfter<SlotCommon.AlternativeFreeSpinsBgSoundComponent, Slot.Slot.Slot144.Slot144QuickHitAnimationComponent>()
                .InsertAfter<SlotCommon.AdditionalFreeSpinsBgComponent, SlotCommon.AlternativeFreeSpinsBgSoundComponent>()
                .InsertAfter<Slot.Slot.Slot144.Slot144CollapseIconsComponent, SlotCommon.AdditionalFreeSpinsBgComponent>()
                .InsertAfter<SlotCommon.WelcomeSoundComponent, Slot.Slot.Slot144.Slot144CollapseIconsComponent>()
                .InsertAfter<Slot.Slot.Slot144.Slot144LogoComponent, SlotCommon.WelcomeSoundComponent>()
                .InsertAfter<Slot.Slot.Slot144.Slot144WildIconAnimationComponent, Slot.Slot.Slot144.Slot144LogoComponent>();
        }
    }

    /// <summary>
    /// Adds nothing to the generic builder; it is the concrete type bound to Slot144BuilderModule.
    /// </summary>
    public class Slot144Builder : Slot144Builder<BuilderModules.Slot144BuilderModule>
    {
        public Slot144Builder(SlotBootstrapper bootstraper) : base(bootstraper)
        {
        }
    }
}
