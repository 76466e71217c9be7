/*
 * Wires Slot48's components into Autofac after the registrations of CommonComponentsBuilderModule.
 * Most services are created once per lifetime scope. The pick-icon scatter game takes its
 * ScatterType from the registration just above it, and the bet manager is shared under two service
 * types.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot48;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SoundsComponents;
using Slots.Common;

namespace TelmeRia.Slot.BootstrapperModules {
    public class Slot48BuilderModule : CommonComponentsBuilderModule {
        protected override void Load(ContainerBuilder builder) {
            base.Load(builder);

            builder.Register(c => new DefaultGraphicsSlotParams {
                SceneVersion = ContentSystem.Scenes.SceneVersion.SmallSlot,
                UseGlobalProviderFactory = true
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            builder.RegisterType<Slot48ProviderRegistrar>().As<IProviderRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<Slot48StickyWildComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot48IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot48ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ImmediatelyStopSpinSoundModelComponent>().As<SpinSoundModelsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot48FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();

            // The scatter settings come from Slot48Constants. The registration exposes ScatterType
            // itself, which the lambda below resolves.
            builder.Register(c => new ScatterType(true, Slot48Constants.ScatterIconId, Slot48Constants.ScatterInfoText,
                Slot48Constants.ScatterBackButtonName)).InstancePerLifetimeScope();
            // Resolves its dependencies from the same scope, so it receives the ScatterType
            // instance registered above. Resolution throws if no IEventAggregator is registered in
            // the container.
            builder.Register(c => new PickIconScatterGameComponent(c.Resolve<IEventAggregator>(), c.Resolve<ScatterType>(), 3))
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            // With no lifetime modifier, Autofac uses instance per dependency, so each resolve
            // builds a new component from an empty list and an array holding only the sticky wild
            // icon id.
            builder.Register(c => new StickyIconsDrawOrderComponent(new List<int>(), new int[] { Slot48Constants.StickyWildIconId }));

            // TypedParameter.From(10) fills the constructor parameter of type int. AsSelf and
            // As<GameFeatureManager> resolve to one shared instance per scope.
            builder.RegisterType<StaticLinesBetManager>().WithParameter(TypedParameter.From(10)).AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
        }
    }
}
