/*
 * Inserts Slot54 components into the CommonComponentsBuilderNew defaults at fixed anchors. A
 * scatter selector goes right after the action plan builder, and a run of progressive,
 * hide-long-statics and default draw order components goes after FreeDoubleXpComponent. The V3
 * start-slot animation follows the scatter selector, an icon system updater is appended, and the
 * footer moves before its sound.
 */
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot54;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components 
{
	public class Slot54Builder : CommonComponentsBuilderNew<Slot54BuilderModule>
	{
		public Slot54Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			// Each later insert anchors on a component an earlier one added (progressive, then
			// hide-long-statics, then draw order; scatter selector, then start animation).
			// Swapping two of them would leave an anchor that is not yet in the list.
			Bootstrapper
				.InsertAfter<Slot54ScatterSelectorComponent, BaseActionPlanBuilderComponent>()
				.InsertAfter<Slot54ProgressiveComponent, FreeDoubleXpComponent>()
				.InsertAfter<HideLongStaticsComponent, Slot54ProgressiveComponent>()
				.InsertAfter<DefaultIconsDrawOrderComponent, HideLongStaticsComponent>()
				.InsertAfter<StartSlotAnimationV3Component, Slot54ScatterSelectorComponent>()
				.AddComponent<UpdateIconSystemComponent>()
				.MoveBefore<FooterComponent, FooterSoundComponent>();
		}
	}
}
