/*
 * Built on CommonComponentsBuilderNew rather than a state-machine builder. It swaps the common
 * wild activator for SimpleWildActivatorComponent, moves FooterComponent ahead of
 * FooterSoundComponent, and inserts Slot38IndicatorCorrectionComponent right after
 * FreeDoubleXpComponent.
 */
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot38;

namespace TelmeRia.PririTix.Components 
{
	public class Slot38Builder : CommonComponentsBuilderNew<Slot38BuilderModule>
	{
		public Slot38Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			// Every call here anchors on a component this method never adds.
			Bootstrapper
				.ReplaceComponent<CommonWildActivatorComponent, SimpleWildActivatorComponent>()
				.MoveBefore<FooterComponent, FooterSoundComponent>()
				.InsertAfter<Slot38IndicatorCorrectionComponent, FreeDoubleXpComponent>();
		}
	}
}
