/*
 * Registers one slot game's components on top of the common components module. These are its
 * parameters, stacked multiplier animation, scatter selector, centering layout, fixed scaling and
 * static-lines bet manager, each shared per lifetime scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.Stack;
using TelmeRia.Slot.Slot.Slot66;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.EnvironmentComponents;
using Monosyne;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot66BuilderModule : CommonComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            // The TypedParameter passes FooterType.V2 to the FooterType constructor parameter of
            // Slot66Params; anything else it needs comes from the container.
            builder.RegisterType<Slot66Params>().As<IGraphicsSlotParams>().WithParameter(new TypedParameter(typeof(FooterType), FooterType.V2)).InstancePerLifetimeScope();
            builder.RegisterType<SingleStackedAnimComponent<MultiplierStackedAnimComponent>>().InstancePerLifetimeScope();
            builder.RegisterType<Slot66ScatterSelectorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Vector2D(-30f, 12f), new Vector2D(1.08f, 1.08f))).InstancePerLifetimeScope();
            // The same instance is served under both service types within a scope.
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
        }
    }
}
