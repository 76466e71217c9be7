/*
 * After the CommonGameStateMachineBuilderNew defaults are in place, removes the common wild
 * activator and appends the alternative free-spin background sound component.
 */
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components 
{
	public class Slot42Builder : CommonGameStateMachineBuilderNew<Slot42BuilderModule>
	{
		public Slot42Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			// The removal depends on the base call above having added the activator.
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
				.AddComponent<AlternativeFreeSpinsBgSoundComponent>();
		}
	}
}
