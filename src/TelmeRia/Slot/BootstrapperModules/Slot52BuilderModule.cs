/*
 * Registers Slot52's components in Autofac after CommonComponentsBuilderModule. These are mostly
 * Slot52-specific types plus sticky and substitute wild components, each one instance per lifetime
 * scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot52;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules {
    public class Slot52BuilderModule : CommonComponentsBuilderModule {
        protected override void Load(ContainerBuilder builder) {
            base.Load(builder);

            builder.RegisterType<Slot52SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot52ProviderRegistrar>().As<IProviderRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<BaseActionPlanBuilderComponent<Slot52ActionPlanBuilder>>().InstancePerLifetimeScope();
            // The value 15 fills the constructor parameter of type int.
            builder.RegisterType<StickyWildComponent>().WithParameter(TypedParameter.From(15)).InstancePerLifetimeScope();
            builder.RegisterType<SubstituteWildComponent>().InstancePerLifetimeScope();
            // The ScatterType is built once, when the module loads, so the Slot52ScatterComponent
            // of every scope receives that same object.
            builder.RegisterType<Slot52ScatterComponent>().WithParameter(TypedParameter.From(new ScatterType(true))).InstancePerLifetimeScope();
        }
    }
}
