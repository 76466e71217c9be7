/*
 * Uses the dynamic state machine builder's default components for Slot22BuilderModule, minus the
 * anticipators activator, plus the alternative free-spins background sound component.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
	public class Slot22Builder : DynamicGameStateMachineIocBuilder<Slot22BuilderModule>
	{
		public Slot22Builder(SlotBootstrapper componentCollection) : base(componentCollection)
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			Bootstrapper.RemoveComponent<AnticipatorsActivatorComponent>()
				.AddComponent<AlternativeFreeSpinsBgSoundComponent>();
		}
	}
}
