/*
 * Registers a slot game's parameters, icon model, V3 start animation, action-plan builder and
 * centering layout on top of the shared state-machine module, each once per lifetime scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Slot.Slot87;


namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot87BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations run first so the entries below take precedence for the same
            // services.
            base.Load(builder);

			builder.RegisterType<Slot87SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
			builder.RegisterType<Slot87IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
			// TypedParameter.From<string>("sound") fills the constructor's string argument by
			// type, and the component is registered only as its own type.
			builder.RegisterType<StartSlotAnimationV3Component>().WithParameter(TypedParameter.From<string>("sound"))
				.InstancePerLifetimeScope();
			builder.RegisterType<Slot87ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
			builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
		}
	}
}
