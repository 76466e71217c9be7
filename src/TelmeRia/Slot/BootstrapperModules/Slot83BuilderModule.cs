/*
 * Configures the container for a slot game that swaps in its own parameters, footer, icon model,
 * reel engine, event sender, action-plan builder, start animation and a custom game-state machine
 * typed over SpinResponse. It then adds respin, praise, icon cloning and scatter selection parts.
 * Most entries live once per lifetime scope, and StaticLinesBetManager is shared under two service
 * types.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot83;
using TelmeRia.Slot.Slot.Slot83.Praise;
using TelmeRia.Slot.Slot.Slot83.Respin;
using TelmeRia.Slot.Slot.Slot83.StartSlot;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot83BuilderModule: CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // No lifetime is given, so Autofac's default applies and each resolution of
            // IGraphicsSlotParams creates a new Slot83SlotsParams instead of sharing one per
            // scope.
            builder.RegisterType<Slot83SlotsParams>().As<IGraphicsSlotParams>();
            // The draw-order component receives the icon ids 3 and 15 and null as its second
            // argument.
            builder.Register(c => new DefaultIconsDrawOrderComponent(new List<int> {3, 15}, null))
				.InstancePerLifetimeScope();
            builder.RegisterType<Slot83FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            // The factory closes CustomGameStateMachineComponent over
            // Slot83GameStateMachine<SpinResponse> and registers it as the BaseGameLogicComponent.
            builder.Register(c => new CustomGameStateMachineComponent<Slot83GameStateMachine<SpinResponse>>()).As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot83IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // The reel engine component is built with true for its constructor argument and closed
            // over Slot83ReelEngine.
            builder.Register(c => new ReelEngineComponent<Slot83ReelEngine>(true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot83FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot83ScatterGameSelectorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot83ReelStopedComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot83IconsCloningComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot83ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<StateMachineStartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot83PraiseComponent>().InstancePerLifetimeScope();
            // Anything asking for StartSlotAnimationV3Component receives this subclass.
            builder.RegisterType<Slot83StartSlotAnimationComponent>().As<StartSlotAnimationV3Component>().InstancePerLifetimeScope();
            builder.Register(c => new AlternativeCustomFreeSpinsBgSoundComponent("on", "default", new[] { "fs_sound" })).InstancePerLifetimeScope();
            // No TypedParameter is passed here, unlike the Slot80 module, so any constructor
            // arguments come from the container. One instance per scope serves both types.
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
        }
    }
}
