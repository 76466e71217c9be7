/*
 * Registers one slot game's components on top of the common components module: its parameters,
 * reel engine, icon model, action plan builder, start animation, big icon and multiplier
 * animations, scaling and bet manager. Each is created once per lifetime scope and shared there.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot67;
using TelmeRia.Slot.SlotCommon;
using Monosyne;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot67BuilderModule : CommonComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {  
            base.Load(builder);
            builder.RegisterType<Slot67SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<ReelEngineComponent<Slot67ReelsEngine>>().As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<Slot67IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<BaseActionPlanBuilderComponent<Slot67ActionPlanBuilder>>().InstancePerLifetimeScope();
            builder.RegisterType<Slot67StartSlotAnimationComponent>().InstancePerLifetimeScope();
            // The string is a composite format pattern with three placeholders, handed to the
            // component's string constructor parameter.
            builder.RegisterType<Slot67BigIconAnimationComponent>()
                .WithParameter(new TypedParameter(typeof(string), "stacked_anim/icon_{0}_{1}x{2}.object")).InstancePerLifetimeScope();
            // Given a four-placeholder pattern in the same way; the component alone decides what
            // fills the placeholders.
            builder.RegisterType<Slot67MultiplierComponent>()
                .WithParameter(new TypedParameter(typeof(string), "x{0}_anims/wild_x{1}_{2}x{3}.object")).InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Vector2D(-59f, 0f), new Vector2D(1.1f, 1.1f))).InstancePerLifetimeScope();
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
        }
    }
}
