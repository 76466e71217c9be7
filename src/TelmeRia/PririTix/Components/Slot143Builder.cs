/*
 * Rearranges the multi-engine base builder's components for Slot143BuilderModule without removing
 * any. After the inherited registration, the footer moves ahead of its sound component and both
 * landing animators go in after ScaleComponent. The common wild activator moves behind them, then
 * a run of sound, win-animation and draw-order components and two Slot143 free-spins components
 * are inserted. The landing-animator and wild-activator steps each anchor on the type placed by
 * the step before, so they cannot be reordered freely.
 */
using Autofac;
using TelmeRia.Shared.PririTix.Components;
using BuilderModules = TelmeRia.Slot.BootstrapperModules;
using Actions = TelmeRia.Slot.Actions;
using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
using Footer = TelmeRia.Slot.Footer;
using MultiEngine = TelmeRia.Slot.MultiEngine;
using SlotCommon = TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot143Builder : MultiEngineGameStateMachineIocBuilder<BuilderModules.Slot143BuilderModule>
    {	
        public Slot143Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
    	{
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

    		  Bootstrapper.MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>();

			    Bootstrapper.InsertAfter<Slot.Components.LandingAnimator.LandedIconComponent, EnvironmentComponents.ScaleComponent>();
			
		      Bootstrapper.InsertAfter<Slot.Components.LandingAnimator.CompositeLandingAnimatorComponent, Slot.Components.LandingAnimator.LandedIconComponent>();
			
		      // The wild activator is moved rather than removed here. This step has to follow the
		      // CompositeLandingAnimatorComponent insert, which is its anchor, giving Scale,
		      // LandedIcon, CompositeLandingAnimator, CommonWildActivator.
		      Bootstrapper.MoveAfter<EnvironmentComponents.CommonWildActivatorComponent, Slot.Components.LandingAnimator.CompositeLandingAnimatorComponent>();
			
		      // The first five inserts form one run after ReelsTouchAreaComponent, ending with the
		      // upper-ordered multi-engine draw order. The last two break the chain and attach the
		      // Slot143 nudging and free-spins components to the scatter and free-spin animation
		      // components instead.
		      Bootstrapper.InsertAfter<SlotCommon.WelcomeSoundComponent, EnvironmentComponents.ReelsTouchAreaComponent>()
				  .InsertAfter<SlotCommon.TotalWinAnimationComponent, SlotCommon.WelcomeSoundComponent>()
				  .InsertAfter<SlotCommon.RandomSlotSoundsComponent, SlotCommon.TotalWinAnimationComponent>()
				  .InsertAfter<SlotCommon.AlternativeFreeSpinsBgSoundComponent, SlotCommon.RandomSlotSoundsComponent>()
				  .InsertAfter<MultiEngine.UpperOrderedMultiEngineIconsDrawOrderComponent, SlotCommon.AlternativeFreeSpinsBgSoundComponent>()
				  .InsertAfter<Slot.Slot.Slot143.Slot143FreeSpinsNudgingComponent, Actions.Lines.Animations.ScatterAnimationComponent>()
				  .InsertAfter<Slot.Slot.Slot143.SlotSwitching.Slot143FreeSpinsComponent, Actions.Lines.Animations.FreeSpinAnimationComponent>();
    	}
    }
}
