/*
 * Removes the common wild activator from the CommonGameStateMachineBuilderNew defaults and appends
 * a regular spin animation and a custom anticipator reel sound model. The base call comes first so
 * the removal has a component to act on.
 */
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.PririTix.Components 
{
	public class Slot32Builder : CommonGameStateMachineBuilderNew<Slot32BuilderModule>
	{
		public Slot32Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
				.AddComponent<RegularSpinAnimationComponent>()
				.AddComponent<CustomAnticipatorsReelSoundModelComponent>();
		}
	}
}
