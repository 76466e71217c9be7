/*
 * Registers sub-game 121's components over CommonGameStateMachineBuilderModule, calling the base
 * first so these entries override base defaults. It sets scale, slot params, footer, draw order,
 * action plan builder, icon enumeration and centering, and adds a static-lines bet manager.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot121;
using TelmeRia.Slot.Slot.Slot121.Footer;
using TelmeRia.Slot.SlotCommon;
using System.Collections.Generic;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot121BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Shifts the layout by (-61, -20) and scales it uniformly by 1.155.
            builder.Register(c => new ScaleComponent(new Monosyne.Vector2D(-61f, -20f), new Monosyne.Vector2D(1.155f, 1.155f)))
                   .InstancePerLifetimeScope();

            builder.RegisterType<Slot121SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot121FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.Register(c => new DefaultIconsDrawOrderComponent(new List<int> { 0 }, new List<int> { 0 }))
                .InstancePerLifetimeScope();
            // The action plan builder used here is the big-video variant.
            builder.RegisterType<Slot121BigVideoActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AlternativeFreeSpinsBgSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Components.SlotCenteringComponentLayout>().As<Components.SlotCenteringComponent>().InstancePerLifetimeScope();

            // Resolving either type gives the same bet manager instance within a scope.
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
        }
    }
}
