/*
 * Adjusts the component set that the dynamic base builder registers for Slot140BuilderModule. The
 * base call runs first, then two activator components are removed, the footer is moved ahead of
 * its sound component, and nine components are placed with chained InsertAfter calls. None of the
 * anchor types named here, such as ScaleComponent or ReelsTouchAreaComponent, are added in this
 * file, so they have to be registered before these edits run.
 */
using Autofac;
using TelmeRia.Shared.PririTix.Components;
using BuilderModules = TelmeRia.Slot.BootstrapperModules;
using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
using Footer = TelmeRia.Slot.Footer;
using SlotCommon = TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot140Builder : DynamicGameStateMachineIocBuilder<BuilderModules.Slot140BuilderModule>
    {	
        public Slot140Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

        	Bootstrapper
                .RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>()
                .RemoveComponent<SlotCommon.AnticipatorsActivatorComponent>();

        	Bootstrapper.MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>();

	    	// From the third call on, each call's anchor is the component the previous call
	    	// inserted, so the result is one run: ReelsTouchArea, TotalWinAnimation,
	    	// StickyIconsDrawOrder, Slot129StickyWild and so on to WelcomeSound. The first two
	    	// calls form a separate run after ScaleComponent.
	    	Bootstrapper.InsertAfter<Slot.Components.LandingAnimator.LandedIconComponent, EnvironmentComponents.ScaleComponent>()
				.InsertAfter<Slot.Components.LandingAnimator.CompositeLandingAnimatorComponent, Slot.Components.LandingAnimator.LandedIconComponent>()
				.InsertAfter<SlotCommon.TotalWinAnimationComponent, EnvironmentComponents.ReelsTouchAreaComponent>()
				.InsertAfter<SlotCommon.StickyIconsDrawOrderComponent, SlotCommon.TotalWinAnimationComponent>()
				.InsertAfter<Slot.Slot.Slot129.Slot129StickyWildComponent, SlotCommon.StickyIconsDrawOrderComponent>()
				.InsertAfter<Slot.Slot.Slot129.ProgressPanel.Slot129ProgressPanelComponent, Slot.Slot.Slot129.Slot129StickyWildComponent>()
				.InsertAfter<SlotCommon.AlternativeFreeSpinsBgSoundComponent, Slot.Slot.Slot129.ProgressPanel.Slot129ProgressPanelComponent>()
				.InsertAfter<SlotCommon.RandomSlotSoundsComponent, SlotCommon.AlternativeFreeSpinsBgSoundComponent>()
	    	    .InsertAfter<SlotCommon.WelcomeSoundComponent, SlotCommon.RandomSlotSoundsComponent>();
        }
    }
}
