/*
 * Takes the CommonGameStateMachineBuilderNew defaults, removes the common wild activator and
 * appends the alternative free-spin background sound component.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot4Builder : CommonGameStateMachineBuilderNew<Slot4BuilderModule>
	{
		public Slot4Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
				.AddComponent<AlternativeFreeSpinsBgSoundComponent>();
		}
	}
}
