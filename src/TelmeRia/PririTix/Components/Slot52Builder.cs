/*
 * Unlike most sibling builders, keeps the common wild activator from the
 * CommonComponentsBuilderNew defaults and builds a chain behind it: StickyWildComponent after the
 * activator, then SubstituteWildComponent after the sticky wild. It also puts
 * Slot52ScatterComponent before StartBonusComponent, appends an icon system updater, and swaps in
 * a Slot52ActionPlanBuilder-based action plan builder.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot52;

namespace TelmeRia.PririTix.Components 
{
	public class Slot52Builder : CommonComponentsBuilderNew<Slot52BuilderModule>
	{
		public Slot52Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			// The substitute-wild insert anchors on StickyWildComponent, so it has to follow the
			// sticky-wild insert.
			Bootstrapper
				.MoveBefore<FooterComponent, FooterSoundComponent>()
				.InsertAfter<StickyWildComponent, CommonWildActivatorComponent>()
				.InsertAfter<SubstituteWildComponent, StickyWildComponent>()
				.InsertBefore<Slot52ScatterComponent, StartBonusComponent>()
				.AddComponent<UpdateIconSystemComponent>()
				.ReplaceComponent<BaseActionPlanBuilderComponent, BaseActionPlanBuilderComponent<Slot52ActionPlanBuilder>>();
		}
	}
}
