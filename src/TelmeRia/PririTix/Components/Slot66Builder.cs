/*
 * Reorders more of the CommonComponentsBuilderNew defaults than it adds. After removing the common
 * wild activator and moving the footer before its sound, it moves the anticipators activator after
 * the spin logic listener, the reel engine base after the default icon model, and slot centering
 * after the reel engine. It then inserts a multiplier stacked animation after
 * FreeDoubleXpComponent and a scatter selector after the action plan builder.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot66;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Components.Stack;

namespace TelmeRia.PririTix.Components 
{
	public class Slot66Builder : CommonComponentsBuilderNew<Slot66BuilderModule>
	{
		public Slot66Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			// The centering move anchors on ReelEngineComponentBase, so it follows the reel engine
			// move and is placed relative to the engine's new position. SingleStackedAnimComponent
			// is used in its generic form, closed over MultiplierStackedAnimComponent.
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
				.MoveBefore<FooterComponent, FooterSoundComponent>()
				.MoveAfter<AnticipatorsActivatorComponent, SpinGameLogicComponentListener>()
				.MoveAfter<ReelEngineComponentBase, DefaultIconModelComponent>()
				.MoveAfter<SlotCenteringComponent, ReelEngineComponentBase>()
				.InsertAfter<SingleStackedAnimComponent<MultiplierStackedAnimComponent>, FreeDoubleXpComponent>()
				.InsertAfter<Slot66ScatterSelectorComponent, BaseActionPlanBuilderComponent>();
		}
	}
}
