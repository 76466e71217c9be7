/*
 * Configures the Autofac container for slot 89 by extending the common game-state-machine module
 * with game-specific components. Load registers the shared services first, then adds its own.
 * Several registrations map onto base service types such as the footer, icon enumerator, action
 * plan builder, reel engine and feature manager. In Autofac the last registration becomes the
 * default, so these replace the common ones.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.LongIcons;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot77;
using TelmeRia.Slot.Slot.Slot89;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using System.Collections.Generic;
using System.Linq;
using ReelEngineComponentBase = TelmeRia.Shared.Slot.EnvironmentComponents.ReelEngineComponentBase;
using IconDescr = ReelsEngine.IconDescr;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot89BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Must run before the registrations below; otherwise the common module's registrations
            // would win as defaults.
            base.Load(builder);
            builder.RegisterType<Slot89FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            // Exposed both as the interface and as itself, so the reel-engine factory below can
            // resolve the concrete type and share the same scoped instance.
            builder.RegisterType<JekyllsJackpotGraphicsSlotParams>().As<IGraphicsSlotParams>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<JekyllsJackpotIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<JekyllsJackpotFastCashComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<JekyllsJackpotIconsDrawOrderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot89ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.Register(c =>
            {
                // The braking offset is the longest stacked-icon length. For example, stacks of
                // lengths 2 and 3 give 3. An empty StackedIcons makes Max throw at resolution.
                return
                    new BrakingOffsetReelEngineComponent(c.Resolve<JekyllsJackpotGraphicsSlotParams>()
                        .StackedIcons.Max(x => x.Length));
            }).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.Register(c =>
            {
                return new ScaleComponent(offset4X3: new Vector2D(-28f,0f),new Vector2D(1.085f,1.085f));
            }).InstancePerLifetimeScope();
            // Registered both as GameFeatureManager and as itself, so both resolve to one instance
            // per scope.
            builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().AsSelf().InstancePerLifetimeScope();
        }
    }
}
