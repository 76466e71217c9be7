/*
 * Assembles the Slot98 component set. It starts from the common components, drops the common wild
 * activator, then moves the footer and inserts game-specific components next to existing ones.
 * Each type inserted here is registered in Slot98BuilderModule.
 */
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot66;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.ExtraWinsComponents;

namespace TelmeRia.Slot.Slot.Slot98
{
	public class Slot98Builder : CommonComponentsBuilderNew<Slot98BuilderModule>
	{
		public Slot98Builder(SlotBootstrapper bootstrapper)
			: base(bootstrapper)
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			base.Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
			// Three components are placed after FreeDoubleXpComponent and the scatter selector
			// after the action plan builder. Every insert gets an empty argument array.
			base.Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>().InsertAfter<RandomVoiceComponent, FreeDoubleXpComponent>(new object[0]).InsertAfter<SingleStackedAnimComponent<Slot98StackedAnimationComponent>, FreeDoubleXpComponent>(new object[0])
				.InsertAfter<DefaultIconsDrawOrderComponent, FreeDoubleXpComponent>(new object[0])
				.InsertAfter<Slot66ScatterSelectorComponent, BaseActionPlanBuilderComponent>(new object[0]);
		}
	}
}
