/*
 * Registers the Slot106 game's services in Autofac over the common state-machine module. These
 * include respin game logic and footer events, a game-specific reel engine, icon enumerator,
 * action-plan builder and scatter bonus, plus sticky icons, touch handling, and sound and popup
 * components. Several are built by lambdas that pass fixed constructor arguments, and all are per
 * lifetime scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.StickyIcons;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot106;
using TelmeRia.Slot.Slot.Slot106.ReSpin;
using TelmeRia.Slot.Slot.Slot106.Scatter;
using System.Collections.Generic;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot106BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            // Registered with no As, so it resolves only as Slot106ReelParams.
            builder.RegisterType<Slot106ReelParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot106SlotParams>().AsSelf().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinFooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot106RespinsAnimationComponent>().InstancePerLifetimeScope();
            builder.Register(c => new UpperOrderedIconsDrawOrderComponent(new List<int>() { 1,121,16,17,18,19,20 })).InstancePerLifetimeScope();
            // Exposed both as IconEnumeratorComponent and as its own type, so both resolve to one
            // shared instance per scope.
            builder.RegisterType<Slot106IconEnumeratorComponent>().As<IconEnumeratorComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot106CharacterProviderComponent>().InstancePerLifetimeScope();
            // Closes the generic reel-engine component over Slot106ReelEngine and offers it only
            // under the base type ReelEngineComponentBase.
            builder.RegisterType<ReelEngineComponent<Slot106ReelEngine>>().As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<Slot106ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            // The event aggregator is taken from the container when ISlotBonus is first resolved
            // in a scope, so resolution fails if none is registered. The bonus id is set to 1 on
            // the built object before the container hands it out.
            builder.Register(c => new Slot106ScatterBonus(c.Resolve<Slots.Common.IEventAggregator>(), 10, 144).WithBonusId(1)).As<ISlotBonus>().InstancePerLifetimeScope();
            builder.RegisterType<FreeSpinsOrMinigameScatterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<StickyIconComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RhombusSlotTouchHookComponent>().InstancePerLifetimeScope();
            // A lambda registration with no As clause, so it is exposed only as
            // RespinsFreeSpinsBgSoundComponent, with its three arguments fixed here.
            builder.Register(c => new RespinsFreeSpinsBgSoundComponent("play", "stop", new string[] { "fs_bg_sound" })).InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.Register(c => new StartSlotPopupComponent("start")).InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
            builder.RegisterType<RespinsAutoSpinLogicComponentListener>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
        }
    }
}
