/*
 * Removes the common wild activator and replaces the plain BaseActionPlanBuilderComponent with its
 * generic form, closed over ScatterActionPlanBuilder from the core scatter game namespace. It also
 * moves FooterComponent ahead of FooterSoundComponent.
 */
using TelmeRia.Core.ScatterGame;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;

namespace TelmeRia.PririTix.Components 
{
	public class Slot51Builder : CommonComponentsBuilderNew<Slot51BuilderModule>
	{
		public Slot51Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) 
		{
		}

		protected override void AddComponentsInternal()
		{
			base.AddComponentsInternal();
			// The replacement assumes the base call has already added the non-generic builder
			// component.
			Bootstrapper
				.RemoveComponent<CommonWildActivatorComponent>()
				.ReplaceComponent<BaseActionPlanBuilderComponent, BaseActionPlanBuilderComponent<ScatterActionPlanBuilder>>()
                .MoveBefore<FooterComponent, FooterSoundComponent>();
		}
	}
}
