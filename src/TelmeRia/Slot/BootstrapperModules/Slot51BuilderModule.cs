/*
 * Registers Slot51's components in Autofac after CommonComponentsBuilderModule: a scatter action
 * plan builder, a footer with a multiplier and a scale component with fixed values.
 */
using Autofac;
using TelmeRia.Core.ScatterGame;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules {
    public class Slot51BuilderModule : CommonComponentsBuilderModule {
        protected override void Load(ContainerBuilder builder) {
            base.Load(builder);

            builder.Register(c => new DefaultGraphicsSlotParams {
                SceneVersion = ContentSystem.Scenes.SceneVersion.SmallSlot
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            // The closed generic type is registered as itself, with no As<T>(), so it can be
            // resolved only by that exact type.
            builder.RegisterType<BaseActionPlanBuilderComponent<ScatterActionPlanBuilder>>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithMultiplierComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Monosyne.Vector2D(0, 40), Monosyne.Vector2D.One)).InstancePerLifetimeScope();
        }
    }
}
