/*
 * Starts from the DynamicGameStateMachineIocBuilder defaults, removes the common wild activator,
 * and adds a pick-icon scatter game built for the game state machine together with the
 * AlternativeBgSoundComponentWithScatter sound component.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot3;
using TelmeRia.Slot.Slot.Slot30;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components 
{
	public class Slot30Builder : DynamicGameStateMachineIocBuilder<Slot30BuilderModule>
	{
		public Slot30Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			// Must run first, because the removal below targets CommonWildActivatorComponent,
			// which this method does not add itself.
			base.AddComponentsInternal();
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
				.AddComponent<PickIconScatterGameWithGameStateMachineComponent>()
				.AddComponent<AlternativeBgSoundComponentWithScatter>();
		}
	}
}
