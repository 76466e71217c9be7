/*
 * On top of the CommonComponentsBuilderNew defaults, appends a sticky-icon draw order,
 * Slot48StickyWildComponent and a pick-icon scatter game, then removes the common wild activator.
 */
using TelmeRia.Shared.Slot.FreeSpinsLogic;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot48;

namespace TelmeRia.PririTix.Components 
{
	public class Slot48Builder : CommonComponentsBuilderNew<Slot48BuilderModule>
	{
		public Slot48Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			// The removal comes last but is independent of the three adds, since none of them
			// anchors on another component.
			Bootstrapper
				.AddComponent<StickyIconsDrawOrderComponent>()
				.AddComponent<Slot48StickyWildComponent>()
				.AddComponent<PickIconScatterGameComponent>()
				.RemoveComponent<CommonWildActivatorComponent>();
		}
	}
}
