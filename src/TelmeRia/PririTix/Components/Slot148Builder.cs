/*
 * Tailors the dynamic base builder's components for Slot148BuilderModule. After the inherited
 * registration, it removes the common wild activator and moves the footer ahead of its sound
 * component. It inserts the Slot148 random-wild component after ScaleComponent and the total-win
 * animation after the popup event sender. It then appends the remaining Slot148 wild,
 * wheel-of-fortune and Slot148BaloonComponent entries with shared sound and draw-order components.
 */
using Autofac;
using TelmeRia.Shared.PririTix.Components;
using BuilderModules = TelmeRia.Slot.BootstrapperModules;
using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
using Footer = TelmeRia.Slot.Footer;
using SlotCommon = TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot148Builder : DynamicGameStateMachineIocBuilder<BuilderModules.Slot148BuilderModule>
    {	
        public Slot148Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
    	{
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
			
		    Bootstrapper.RemoveComponent<EnvironmentComponents.CommonWildActivatorComponent>();
			
		    Bootstrapper.MoveBefore<Footer.FooterComponent, Footer.FooterSoundComponent>();
			
		    // Only the first two calls name anchors. The eleven AddComponent calls after them
		    // carry none, so their order in this chain is the order in which they reach the
		    // bootstrapper, including DefaultIconsDrawOrder ahead of StickyIconsDrawOrder.
		    Bootstrapper.InsertAfter<Slot.Slot.Slot148.RandomWild.Slot148RandomWildComponent, EnvironmentComponents.ScaleComponent>()
				.InsertAfter<SlotCommon.TotalWinAnimationComponent, Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
				.AddComponent<Slot.Slot.Slot148.RandomWild.Slot148RandomWildIconComponent>()
				.AddComponent<Slot.Slot.Slot148.Scatter.Slot148WheelOfFortuneComponent>()
				.AddComponent<Shared.Slot.Components.Sounds.CustomAnticipatorsReelSoundModelComponent>()
				.AddComponent<SlotCommon.MultiFreeSpinsBgSoundComponent>()
				.AddComponent<SlotCommon.RandomSlotSoundsComponent>()
				.AddComponent<SlotCommon.DefaultIconsDrawOrderComponent>()
				.AddComponent<SlotCommon.StickyIconsDrawOrderComponent>()
				.AddComponent<Slot.Slot.Slot148.Sticky.Slot148StickyWildComponent>()
				.AddComponent<Slot.Slot.Slot148.Scatter.Slot148DisplayWheelOfFortuneComponent>()
				.AddComponent<SlotCommon.WelcomeSoundComponent>()
				.AddComponent<Slot.Slot.Slot148.Reels.Slot148BaloonComponent>();
    	}
    }
}
