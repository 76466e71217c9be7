/*
 * Tailors the CommonComponentsBuilderNew defaults in three steps. It places FooterComponent before
 * FooterSoundComponent, swaps the common wild activator for Slot49FreeSpinWildComponent, and
 * inserts the V3 start-slot animation just after BaseActionPlanBuilderComponent.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot49;

namespace TelmeRia.PririTix.Components
{
    public class Slot49Builder : CommonComponentsBuilderNew<Slot49BuilderModule>
	{
		public Slot49Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			// None of these calls anchors on a component added here, so they can be reordered
			// without leaving an anchor missing.
			Bootstrapper
				.MoveBefore<FooterComponent, FooterSoundComponent>()
				.ReplaceComponent<CommonWildActivatorComponent, Slot49FreeSpinWildComponent>()
				.InsertAfter<StartSlotAnimationV3Component, BaseActionPlanBuilderComponent>();
		}
	}
}
