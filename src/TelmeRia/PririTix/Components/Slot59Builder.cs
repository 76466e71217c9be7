/*
 * From the CommonGameStateMachineBuilderNew defaults, only removes the common wild activator and
 * moves FooterComponent ahead of FooterSoundComponent, both acting on components the base call
 * adds.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components 
{
	public class Slot59Builder : CommonGameStateMachineBuilderNew<Slot59BuilderModule>
	{
		public Slot59Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
 				.MoveBefore<FooterComponent, FooterSoundComponent>();
		}
	}
}
