/*
 * Removes the common wild activator from the DynamicGameStateMachineIocBuilder defaults and adds
 * the alternative free-spin background sound plus Slot3AdditionalFreeSpinBgComponent.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot3;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components 
{
	public class Slot3Builder : DynamicGameStateMachineIocBuilder<Slot3BuilderModule>
	{
		/// <summary>
		/// The parameter is named componentCollection, but it is the same SlotBootstrapper type the
		/// sibling builders receive and is passed straight to the base.
		/// </summary>
		public Slot3Builder(SlotBootstrapper componentCollection) : base(componentCollection) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
				.AddComponent<AlternativeFreeSpinsBgSoundComponent>()
				.AddComponent<Slot3AdditionalFreeSpinBgComponent>();
		}
	}
}
