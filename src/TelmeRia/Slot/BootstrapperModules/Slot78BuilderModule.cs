/*
 * Configures the Autofac container for one slot game by adding this game's footer, graphics
 * parameters, wild activation, start animation, action-plan builder, icon draw order and centering
 * layout on top of the shared game-state-machine registrations. Most entries map a concrete type
 * or factory to the service type consumers ask for, with one instance per lifetime scope.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Core.Icons;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot78;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot78BuilderModule: CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The base registrations run first, so for any service registered both there and
            // below, Autofac's last-registration-wins default makes the entries in this method the
            // ones resolved.
            base.Load(builder);

            builder.RegisterType<Slot78FooterWithMultiplierComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            // The factory runs once per lifetime scope, so every consumer of IGraphicsSlotParams
            // in that scope shares the same parameters object.
            builder.Register(c => new DefaultGraphicsSlotParams
            {
                LineCount = 4,
                WildEnumerator = new FullReelWildEnumerator(4),
                SceneVersion = SceneVersion.OLD_SCENE_VERSION
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // No lifetime is set, so Autofac's default applies and each resolution calls the
            // factory again, yielding a fresh component.
            builder.Register(c =>
                new CommonWildActivatorComponent(5, new[]
                {
                    new IconDescr(2, 1), new IconDescr(3, 1)
                }));
            builder.Register(c => new StartSlotAnimationComponent("sound", false)).InstancePerLifetimeScope();
            builder.RegisterType<BaseActionPlanBuilderComponent<ExpandingWildActionPlanBuilder>>().InstancePerLifetimeScope();
            builder.Register(c => new Slot78IconsDrawOrderComponent(new List<int>() { 5 })).InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
