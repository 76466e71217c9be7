using Autofac;
using Monosyne;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Slot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.CustomCheat;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SoundsComponents;

namespace TelmeRia.Shared.BootstrapperModules
{
    /// <summary>
    /// The default registrations behind the common component list of CommonComponentsBuilderNew,
    /// one per slot scope. A machine's module calls Load first and then registers its own types
    /// As the same services, which win because they come last.
    /// </summary>
    public class CommonComponentsBuilderModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<DefaultGraphicsSlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<NetAPIProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            builder.RegisterType<CommonProviderRegistrar>().As<IProviderRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().InstancePerLifetimeScope();
            builder.RegisterType<ConditionProvider>().As<IConditionProvider>().InstancePerLifetimeScope();
            // No multiplier unless the machine registers its own provider (the feature-bet one).
            builder.RegisterType<NullMultiplierDataProvider>().As<IMultiplierDataProvider>().InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponent>().InstancePerLifetimeScope();
            // No offset and no scale of its own: only the 4:3 layout moves the scene.
            builder.Register(c => new ScaleComponent(Vector2D.Zero, Vector2D.One)).InstancePerLifetimeScope();
            builder.Register(c => new ReelEngineComponent()).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<IconRenderObjectComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AnimRenderObjectComponent>().InstancePerLifetimeScope();
            builder.RegisterType<LineRendererComponent>().InstancePerLifetimeScope();
            builder.RegisterType<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            // The reels game's game logic; the game state machine module registers its state machine component instead.
            builder.RegisterType<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<BetManagerComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ReelsTouchAreaComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CustomCheatComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            // On the slot params' reels and wild icons, as the machines that register their own activator pass them.
            builder.Register(c => new CommonWildActivatorComponent(c.Resolve<IGraphicsSlotParams>().ReelCount, c.Resolve<IGraphicsSlotParams>().WildIcons))
                .InstancePerLifetimeScope();
            builder.RegisterType<StartBonusComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SpinSoundModelsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FooterSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MegaWinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<BigWinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RateUsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<LevelUpComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeDoubleXpComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ShowPopupV3Component>().InstancePerLifetimeScope();
        }
    }
}
