/*
 * Customises the dynamic base builder's components for Slot146BuilderModule. After the inherited
 * registration, two activator components are removed. One fluent chain then reorders the footer,
 * inserts a Slot146 random-multiplier component before it, places both landing animators after
 * ScaleComponent and appends reel, animation and sound components. The chain finishes by moving
 * animations after the shake-effect background component.
 */
using Autofac;
using TelmeRia.Shared.PririTix.Components;
using BuilderModules = TelmeRia.Slot.BootstrapperModules;
using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
using Footer = TelmeRia.Slot.Footer;
using SlotCommon = TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot146Builder : DynamicGameStateMachineIocBuilder<BuilderModules.Slot146BuilderModule>
    {
        public Slot146Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
    	{
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

        	Bootstrapper.RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>()
                .RemoveComponent<SlotCommon.AnticipatorsActivatorComponent>();

        	// Both landing animators anchor on ScaleComponent, and CompositeLandingAnimator is
        	// inserted first. If each insert lands directly after its anchor, LandedIcon ends up
        	// between the two, giving Scale, LandedIcon, CompositeLandingAnimator.
        	// MoveAnimationsAfter names ShakeEffectBackgroundComponent, so it stays after the call
        	// that adds that component.
        	Bootstrapper.MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>()
        	    .InsertBefore<Slot.Slot.Slot146.Slot146RandomMultiplierComponent, Footer.FooterComponent>()
                .InsertAfter<Slot.Components.LandingAnimator.CompositeLandingAnimatorComponent, EnvironmentComponents.ScaleComponent>()
		        .InsertAfter<Slot.Components.LandingAnimator.LandedIconComponent, EnvironmentComponents.ScaleComponent>()
                .AddComponent<Slot.Slot.Slot146.ExpandableReel.ExpandableReelScaleBgComponent>()
                .AddComponent<Slot.Slot.Slot135.ReferenceAnimation.ReferenceFlyingAnimationComponent>()
                .AddComponent<SlotCommon.TotalWinAnimationComponent>()
        	    .AddComponent<SlotCommon.AlternativeAutoSpinsSoundComponent>()
	            .AddComponent<SlotCommon.WelcomeSoundComponent>()
	            .AddComponent<SlotCommon.RandomSlotSoundsComponent>()
	            .AddComponent<Slot.Components.ReelsEffects.ShakeEffectBackgroundComponent>()
                .MoveAnimationsAfter<Slot.Components.ReelsEffects.ShakeEffectBackgroundComponent>();
    	}
    }
}
