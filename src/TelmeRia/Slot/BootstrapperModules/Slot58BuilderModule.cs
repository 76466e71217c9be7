/*
 * Registers one slot game's components on top of the common game-state-machine module, each shared
 * per lifetime scope; Slot58SlotParams serves as the graphics parameters that the wild activator
 * reads when it is built.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot58;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot58BuilderModule : CommonGameStateMachineBuilderModule
	{
		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);

			builder.RegisterType<Slot58SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
			builder.RegisterType<BaseActionPlanBuilderComponent<Slot58ActionPlanBuilder>>().InstancePerLifetimeScope();
			builder.RegisterType<GameStateMachineSubstituteWildComponent>().InstancePerLifetimeScope();
			// The lambda runs when CommonWildActivatorComponent is first resolved in a scope; both
			// Resolve calls return that scope's single Slot58SlotParams, so reel count and wild
			// icons come from one object.
			builder.Register(c => new Slot58WildActivatorComponent(c.Resolve<IGraphicsSlotParams>().ReelCount, c.Resolve<IGraphicsSlotParams>().WildIcons)).As<CommonWildActivatorComponent>().InstancePerLifetimeScope();
			builder
				.RegisterType<StartSlotAnimationV3Component>()
				.WithParameter(new TypedParameter(typeof(string), "sound"))
				.InstancePerLifetimeScope();
			builder.RegisterType<HideLongStaticsComponent>().InstancePerLifetimeScope();
			builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
		}
	}
}
