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
using TelmeRia.Slot.Slot.Slot57;
using TelmeRia.Slot.Slot.Slot77;
using TelmeRia.Slot.Slot.Slot89;
using TelmeRia.Slot.Slot.Slot90;
using TelmeRia.Slot.Slot.Slot90.ResponseProviders;
using TelmeRia.Slot.Slot.Slot91;
using TelmeRia.Slot.Slot.Slot92;
using TelmeRia.Slot.Slot.Slot92.Wilds;
using TelmeRia.Slot.Slot.Slot93;
using TelmeRia.Slot.Slot.Slot94;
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
            // Runs first so that every registration below, being later, overrides the common
            // default for the same service; Autofac resolves a service to its last registration.
            base.Load(builder);
            builder.RegisterType<Slot89FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            // AsSelf is needed as well as the interface, because the reel engine factory below
            // resolves this concrete type to read StackedIcons; without it that resolve fails.
            builder.RegisterType<JekyllsJackpotGraphicsSlotParams>().As<IGraphicsSlotParams>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<JekyllsJackpotIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<JekyllsJackpotFastCashComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<JekyllsJackpotIconsDrawOrderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot89ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            // The braking offset is the length of the longest stacked icon group, e.g. groups of
            // lengths 2, 3 and 5 give 5. Max throws when StackedIcons is empty, so the params must
            // list at least one group.
            builder.Register(c =>
            {
                return
                    new BrakingOffsetReelEngineComponent(c.Resolve<JekyllsJackpotGraphicsSlotParams>()
                        .StackedIcons.Max(x => x.Length));
            }).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            // One shared ScaleComponent per lifetime scope, shifted -28 on x and scaled by 1.085
            // on both axes.
            builder.Register(c =>
            {
                return new ScaleComponent(offset4X3: new Vector2D(-28f,0f),new Vector2D(1.085f,1.085f));
            }).InstancePerLifetimeScope();
            // Registered as itself too, so consumers asking for the concrete manager get the same
            // scoped instance as those asking for GameFeatureManager.
            builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().AsSelf().InstancePerLifetimeScope();
        }
    }

    /// <summary>
    /// Mermaid Fantasy game: long icons, its own reel engine and a server response factory.
    /// </summary>
    public class Slot90BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<MermaidFantasySlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // AsSelf lets components depend on the concrete footer and share the instance used as
            // FooterComponent.
            builder.RegisterType<MermaidFantasyFooterComponent>().As<FooterComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<MermaidFantastyResponseFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            builder.RegisterType<ReelEngineComponent<MermaidFantasyReelEngine>>().As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<LongIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MermaidFantasyEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MermaidFantasyActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MermaidFantasyConfiguredSpanReelsComponent>().InstancePerLifetimeScope();
            // Built by hand with an empty list and null, so no draw order overrides apply to this
            // game.
            builder.Register(c =>
            {
                return new DefaultIconsDrawOrderComponent(new List<int>(),null);
            }).InstancePerLifetimeScope();
            builder.RegisterType<MermaidFantasyWildsAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RhombusSlotTouchHookComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }

    public class Slot91BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<Slot91FooterComponent>().As<FooterComponent>().AsSelf().InstancePerLifetimeScope();
            // Params are built inline rather than from a dedicated class, so the wild icon list
            // and scene version live here.
            builder.Register(x =>
            {
                return new DefaultGraphicsSlotParams
                {
                    ShowFooterInMiniGame = false,
                    WildIcons = new List<IconDescr>
                    {
                        new IconDescr(2, 1),
                        new IconDescr(17, 1),
                        new IconDescr(18, 1),
                        new IconDescr(19, 1),
                        new IconDescr(20, 1)
                    },
                    SceneVersion = ContentSystem.Scenes.SceneVersion.V3
                };
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Game91NetAPIProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            builder.RegisterType<Slot91AutoSpinGameLogicComponentListener>()
                .As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();
            // The string is passed to the constructor as is; AsSelf only, so consumers must ask
            // for this concrete type.
            builder.Register(x => new StartSlotAnimationV3Component("sound")).AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot91StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            // A single entry in the first list and null for the second, matching the two-argument
            // shape used by the other games.
            builder.Register(x =>
            {
                return new DefaultIconsDrawOrderComponent(new List<int>() { 2 },null);
            }).InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot91ExtraWildComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot91ActionPlanBuilderComponent>().InstancePerLifetimeScope();
        }
    }
    
    /// <summary>
    /// Game with several wild features, each registered as its own scoped component.
    /// </summary>
    public class Slot92BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<Slot92GraphicsSlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<LongIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot92StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot92PopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();
            // Game-specific draw order built with two lists, the first holding 0 and 1, the second
            // holding 2.
            builder.Register(x => new Slot92IconsDrawOrderComponent(new List<int>() {0, 1}, new List<int>() { 2 }))
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot92ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot92ScatterGameSelectorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot92RandomWildsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot92CloningWildsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot92StickyWildsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot92OrdinaryWildsComponent>().InstancePerLifetimeScope();
            // The free spins background sound takes an array of sound names; here only one name is
            // given.
            builder.Register(x => new AlternativeFreeSpinsBgSoundComponent(new []{"reels_free_spin_0"})).InstancePerLifetimeScope();
        }
    }

    /// <summary>
    /// Free-fall game: the base game logic, auto-spin listener, reel engine, footer and footer
    /// events are all replaced together, so swapping one of them alone can leave the others out of
    /// step.
    /// </summary>
    public class Slot93BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().AsSelf().InstancePerLifetimeScope();
            // Both lists hold the same single value here, unlike the other games.
            builder.Register(x =>
            {
                return new DefaultIconsDrawOrderComponent(new List<int>() {1},new List<int>(){1});
            }).InstancePerLifetimeScope();
            // Named arguments make clear which vector is the offset (-43, 12) and which the
            // uniform 1.08 scale.
            builder.Register(c =>
            {
                return new ScaleComponent(offset4X3: new Vector2D(-43f,12f), scale4X3: new Vector2D(1.080f,1.080f));
            }).InstancePerLifetimeScope();
           builder.RegisterType<Slot93SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
           builder.RegisterType<Slot93FreeFallFooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
           builder.RegisterType<Slot93IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
           // Replaces the common BaseGameLogicComponent with the free-fall state machine for every
           // consumer in the scope.
           builder.RegisterType<FreeFallGameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
           builder.RegisterType<FreeFallAutoSpinGameLogicComponentListener>()
                .As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();
            builder.RegisterType<ReelEngineComponent<Slot93FreeFallReelsEngine>>().As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot93FreeFallActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot93ResponseProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeFallFooterEventSender>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot93ScatterGameSelectorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot93RespinRecoveryPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot93StartGameRequestorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot93FeatureComponent>().InstancePerLifetimeScope();
            // Registered by its own type here; it is not mapped to another service.
            builder.RegisterType<PopupEventSenderComponent>().InstancePerLifetimeScope();
        }
    }
    
    /// <summary>
    /// Cabaret Rouge game: respin variants replace the common experience, big win and mega win
    /// components.
    /// </summary>
    public class Slot94BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<CabaretRougeSlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CabaretRougeFooterComponent>().As<FooterComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<CabaretRougeActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            // Reel strips from config pass through this preparer before use.
            builder.RegisterType<ShiftIconsConfigReelsPreparer>().As<IConfigReelsPreparer>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            // Registered by type, so Autofac picks the constructor and fills its arguments from
            // the container, unlike the other games that build it by hand.
            builder.RegisterType<DefaultIconsDrawOrderComponent>().InstancePerLifetimeScope();
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new []{"reels_spin_0"})).InstancePerLifetimeScope();
            builder.RegisterType<CabaretRougeStartGameRequestorComponent>().InstancePerLifetimeScope();
            // The TypedParameter supplies 1 to any int constructor parameter Autofac cannot
            // resolve itself; a second int parameter would also receive 1.
            builder.RegisterType<AnticipatorIconActivatorComponent>().WithParameter(new TypedParameter(typeof(int),1))
                .InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeSpinsDancersComponent>().InstancePerLifetimeScope();
            builder.RegisterType<OrdinaryDancersComponent>().AsSelf().InstancePerLifetimeScope();
            // Respin versions are mapped onto the base service types so existing consumers get
            // them without changes.
            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CabaretRougeAutoSpinGameLogicComponentListener>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinMegaWinComponent>().As<MegaWinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinBigWinComponent>().As<BigWinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
