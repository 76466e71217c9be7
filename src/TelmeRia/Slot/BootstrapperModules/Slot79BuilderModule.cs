/*
 * Wires the container for a slot game on the common game-state machine. It adds a footer without
 * lines, a ways-based parameters object and reference anticipators, and replaces the reel engine,
 * icon enumerator and game logic with game-specific types. It also adds Rhino-prefixed draw-order
 * and dynamic-update components. MultiplierManager is exposed under two service types at once, and
 * MultiplierStateMachineComponent serves as the BaseGameLogicComponent. Every registration here is
 * per lifetime scope, so one scope holds a single instance of each.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Core.Icons;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.NoWinLineTooltips;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot49;
using TelmeRia.Slot.Slot.Slot78;
using TelmeRia.Slot.Slot.Slot79;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using ContentSystem.Scenes;
using ReelsEngine;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot79BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Shared registrations run first so that the ones below take precedence for any
            // service they both register.
            base.Load(builder);

            builder.RegisterType<FooterWithGameStateMachine<FooterWithoutLines>>()
                .As<FooterComponent>().InstancePerLifetimeScope();
            // AsSelf together with As<GameFeatureManager> exposes one instance per scope under
            // both types, so code asking for either receives the same object.
            builder.RegisterType<MultiplierManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
            // FooterType is set to WithoutLines, the same variant as the footer type registered
            // above. WildIcons lists three icon descriptors.
            builder.Register(c => new NWaysGraphicsSlotParams
            {
                LineCount = 4,
                FooterType = FooterType.WithoutLines,
                WildIcons = new List<IconDescr>
                {
                    new IconDescr(2, 1),
                    new IconDescr(14, 1),
                    new IconDescr(15, 1)
                },
                SceneVersion = SceneVersion.OLD_SCENE_VERSION
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>()
                .InstancePerLifetimeScope();
            builder.Register(c => new StartSlotPopupComponent("default")).InstancePerLifetimeScope();

            builder.RegisterType<BaseActionPlanBuilderComponent<RhinoActionPlanBuilder>>().InstancePerLifetimeScope();
            // Registered under BaseGameLogicComponent, so anything resolving the base logic type
            // receives this component instead.
            builder.RegisterType<MultiplierStateMachineComponent>().As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();
            builder.Register(c => new RhinoReelEngineComponent())
                .As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<RhinoIconEnumeratorComponent>().As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();
            // The draw-order component takes its two icon sets from RhinoConstants, passed in when
            // the factory creates it.
            builder.Register(c => new RhinoDrawOrderComponent(RhinoConstants.RHINO_ICONS, RhinoConstants.BONUS_ICONS))
                .InstancePerLifetimeScope();

            builder.RegisterType<NoWinLinesTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RhinoDynamicIconUpdateComponent>().InstancePerLifetimeScope();
        }
    }
}
