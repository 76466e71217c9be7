/*
 * Registers the Slot210 components on top of the dynamic state machine base setup. The generic
 * Slot210Builder<T> does the work in AddComponentsInternal. It runs the base setup and removes the
 * common wild activator. It then moves the footer, places the landing pieces after ScaleComponent
 * and threads one chain of Slot210 components after ReelsTouchAreaComponent. The non-generic class
 * only binds T to Slot210BuilderModule.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot205.Bugs;
using TelmeRia.Slot.Slot.Slot205.FreeSpin;
using TelmeRia.Slot.Slot.Slot205.Nudging;
using TelmeRia.Slot.Slot.Slot210;
using TelmeRia.Slot.Slot.Slot210.IdleIconsAnimation;
using TelmeRia.Slot.Slot.Slot210.ReelAnticipator;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Entry point that fixes the module to Slot210BuilderModule itself. Builders for games that
    /// need a derived module can use the generic class instead.
    /// </summary>
    public class Slot210Builder : Slot210Builder<Slot210BuilderModule>
    {
        public Slot210Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }
    }

    /// <summary>
    /// Generic Slot210 setup. The module type must be Slot210BuilderModule or derive from it.
    /// </summary>
    public class Slot210Builder<T> : DynamicGameStateMachineIocBuilder<T> where T : TelmeRia.Slot.BootstrapperModules.Slot210BuilderModule, new()
    {
        public Slot210Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }

        /// <summary>
        /// Unlike the InsertAfter links, the re-spins component at the end uses AddComponent, so it
        /// has no anchor and does not depend on the chain above it.
        /// </summary>
        protected override void AddComponentsInternal()
        {
            // Must come first. ReelsTouchAreaComponent, ScaleComponent, FooterComponent and the
            // wild activator are registered by the base, and the removal and the anchors below
            // look them up.
            base.AddComponentsInternal();

            // The removal is a separate statement before the chain, so no anchor in the chain can
            // point at the removed component.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();

            // A single chain after ReelsTouchAreaComponent. Slot210Helper and the feature detector
            // come first, then the wild, gift, scatter, sticky, flying and idle components, and
            // the sounds and reel animator come last. Any link placed out of order loses its
            // anchor.
            Bootstrapper
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<Slot210Helper, ReelsTouchAreaComponent>()
                .InsertAfter<Slot210ReelFeatureDetector, Slot210Helper>()
                .InsertAfter<Slot210SubstituteWildComponent, Slot210ReelFeatureDetector>()
                .InsertAfter<Slot210TwoBeastsGiftComponent, Slot210SubstituteWildComponent>()
                .InsertAfter<Slot210ScatterSelectionComponent, Slot210TwoBeastsGiftComponent>()
                .InsertAfter<Slot210StickyIconsComponent, Slot210ScatterSelectionComponent>()
                .InsertAfter<Slot210FlyingIconsComponent, Slot210StickyIconsComponent>()
                .InsertAfter<Slot210IdleIconsHolderComponent, Slot210FlyingIconsComponent>()
                .InsertAfter<AdditionalFreeSpinsBgComponent, Slot210IdleIconsHolderComponent>()
                .InsertAfter<TotalWinAnimationComponent, AdditionalFreeSpinsBgComponent>()
                .InsertAfter<Slot210SoundComponent, TotalWinAnimationComponent>()
                .InsertAfter<RandomSlotSoundsComponent, Slot210SoundComponent>()
                .InsertAfter<WelcomeSoundComponent, RandomSlotSoundsComponent>()
                .InsertAfter<Slot210SpecialReelAnimatorComponent, WelcomeSoundComponent>()
                .AddComponent<Slot210ReSpinsComponent>()
            ;
        }
    }
}
