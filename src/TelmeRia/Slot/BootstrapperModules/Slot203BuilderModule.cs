/*
 * Registers the Autofac wiring for slot game 203 on top of the multi-engine base module, mostly as
 * one instance per lifetime scope. Three landing animators are registered under string keys, and
 * the free-spins, regular, scatter and composite animation components resolve them by those keys,
 * so every key must match its registration. The game config is loaded through ISlotConfigManager
 * for SubGameId. Its gift progressive icon ids feed the wild landing animator and the landed-icon
 * component. Spin requests go through a MultiEngineSpinRequestor that is built with the same
 * SubGameId.
 */
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Popups.Jackpot;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using TelmeRia.Slot.Slot.Slot142.LandingAnimators;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot203.Animations;
using TelmeRia.Slot.Slot.Slot203.Progressive;
using TelmeRia.Slot.Slot.Slot203.StateMachine;
using TelmeRia.Slot.Slot.Slot234.Progressive;
using TelmeRia.Slot.Slot.Slot273.Progress.Component;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot203;
using Slots.Common;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot203.ScatterGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Slot.Slot141;
using TelmeRia.Shared.Slot.Components.InfoTooltip;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot203BuilderModule : MultiEngineComponentsBuilderModule               // Slot203BuilderModule
    {
        /// <summary>
        /// Used both to load the custom config and as the spin requestor's last argument, so an
        /// override changes both together.
        /// </summary>
        protected virtual int SubGameId => 203;

        /// <summary>
        /// Each of these three keys is used once in a Named registration below and again in every
        /// ResolveNamed call; a key with no registration fails when the consumer is resolved.
        /// </summary>
        protected const string Slot203FreeSpinsLandingAnimatorKey = "Slot203FreeSpinsLandingAnimatorKey";
        protected const string BaseFreeSpinsLandingAnimatorKey = "BaseFreeSpinsLandingAnimatorKey";
        protected const string RegularLandingAnimatorKey = "RegularLandingAnimatorKey";

        /// <summary>
        /// Autofac calls this when the module is registered; base registrations run first.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // Autofac resolves a service from its last registration, so any service registered
            // both in the base module and below takes the registration made here.
            base.Load(builder);

            builder.RegisterModule<Shared.Slot.ExtraWinsComponents.Configurations.ExtraWinModule<SpinResponse>>();
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();

            // ExternallyOwned keeps the container from disposing these instances; with no scope
            // setting, each resolve creates a new controller.
            builder.RegisterType<InnerJackpotPopupController<Shared.Slot.Components.PopupsComponents.InnerJackpot.InnerJackpotPopupWithSkipV3>>().ExternallyOwned();

            builder.Register(c => PostConstructionFactory.Create<Slot203SlotParams>(() =>
                new Slot203SlotParams())).As<IGraphicsSlotParams>().InstancePerLifetimeScope();


            // Per scope the config is loaded once, and that one instance is shared as
            // Slot203Config and as ICustomGameConfig; the registrations below all resolve it.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot203Config>(SubGameId)).AsSelf().As<Shared.Slot.Config.ICustomGameConfig>().InstancePerLifetimeScope();

            // Registered only as its own type, so resolving Slot203JackpotTooltipComponent returns
            // this jackpot-button instance. The bonus-button one on the next line is reachable
            // only as InfoTooltipComponent.
            builder.Register(c => new Slot203JackpotTooltipComponent("btn_jackpot", "tooltip", true)).InstancePerLifetimeScope();
            builder.Register(c => new Slot203JackpotTooltipComponent("info_bonus_button", "tooltip_bonus", false)).As<InfoTooltipComponent>().InstancePerLifetimeScope();
            builder.Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_fs", "reels_spin")).InstancePerLifetimeScope();

            builder.RegisterType<FooterWithTotalWinComponent>().As<Footer.FooterComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Shared.Slot.SlotCommon.GameStateMachine.GameStateMachineAdapterComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();

            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            // The TypedParameter supplies true to the constructor's bool parameter, whatever its
            // name.
            builder.RegisterType<MultiEngineReelEngineComponent>().As<ReelEngineComponentBase>().WithParameter(new TypedParameter(typeof(bool), true)).InstancePerLifetimeScope();

            builder.RegisterType<MultiEngineScaleBonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Components.SlotCenteringComponentLayout>().As<Components.SlotCenteringComponent>().InstancePerLifetimeScope();

            builder.RegisterType<StateMachineStartBonusWithRestorePopupComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();


            // The behavior and the adapter are both closed over SpinResponse, the same response
            // type used by the state machine module and the spin requestor.
            builder.RegisterType<Slot203SlotStateMachineBehavior<SpinResponse>>().As<Core.BaseGame.GenericStateMachine.IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<GenericGameStateMachineAdapter<SpinResponse>>().As<Core.BaseGame.GenericStateMachine.IGameStateMachineAdapter>().InstancePerLifetimeScope();

            builder.RegisterType<Slot203Helper>().InstancePerLifetimeScope();
            builder.RegisterType<Slot203FreeSpinsSelectorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<Slot141WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot203IconReplaceRule>().As<IIconReplaceRule>().InstancePerLifetimeScope();
            builder.RegisterType<Slot203GiftsProgressiveComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot203JackpotPanelProgressiveComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot203ChangeReelFormatComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot273ProgressBonusExtraWinComponent>().InstancePerLifetimeScope();

            // The game-specific wild animator comes before the shared base free-spins animator;
            // the list is built in that order on each construction.
            builder.Register(c => new Slot203FreeSpinsAnimationComponent(
                    new List<ILandingAnimator>()
                    {
                        c.ResolveNamed<ILandingAnimator>(Slot203FreeSpinsLandingAnimatorKey),
                        c.ResolveNamed<ILandingAnimator>(BaseFreeSpinsLandingAnimatorKey)
                    },
                    c.Resolve<Slot203JackpotPanelProgressiveComponent>()))
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            // The regular and scatter components each get a one-item list holding the same scoped
            // RegularLandingAnimatorKey instance.
            builder.Register(c => new Slot203RegularSpinAnimationComponent(
                    new List<ILandingAnimator>()
                    {
                        c.ResolveNamed<ILandingAnimator>(RegularLandingAnimatorKey)
                    }))
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot203ScatterAnimationComponent(
                    new List<ILandingAnimator>()
                    {
                        c.ResolveNamed<ILandingAnimator>(RegularLandingAnimatorKey)
                    }))
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            // Joins all three keyed animators into one list in the order regular, game-203 free
            // spins, base free spins; ToList materialises the Concat before it is passed on.
            builder.Register(c => new CompositeLandingAnimatorComponent(
                    new List<ILandingAnimator>() {
                        c.ResolveNamed<ILandingAnimator>(RegularLandingAnimatorKey)
                    }.Concat(
                    new List<ILandingAnimator>()
                    {
                        c.ResolveNamed<ILandingAnimator>(Slot203FreeSpinsLandingAnimatorKey),
                        c.ResolveNamed<ILandingAnimator>(BaseFreeSpinsLandingAnimatorKey)
                    }).ToList()
                ))
                .InstancePerLifetimeScope();

            // The first array flattens the nested gift icon ids, and the last argument passes the
            // nested form unchanged. For ids [[40,41],[42]] the array is [40,41,42]. All three
            // Resolve calls return the one scoped config.
            builder.Register(c =>
                    new Slot203WildLandingAnimationComponent(0, true,
                        c.Resolve<Slot203Config>().FreeSpins.GiftsProgressiveIconsIds.SelectMany(x => x.ToArray()).ToArray(),
                        c.Resolve<Slot203Config>(),
                        c.Resolve<Slot203Helper>(),
                        c.Resolve<Slot203Config>().FreeSpins.GiftsProgressiveIconsIds))
                .Named<ILandingAnimator>(Slot203FreeSpinsLandingAnimatorKey)
                .InstancePerLifetimeScope();


            // The base free-spins animator watches icon 31 alone, while the regular animator on
            // the next registration gets icons 1 and 31; the other two arguments are the same in
            // both.
            builder.Register(c => new BaseLandingAnimationComponent<Slot142ScatterLandingAnimator>(0.GetArray<int>(), false, 31))
                .Named<ILandingAnimator>(BaseFreeSpinsLandingAnimatorKey).InstancePerLifetimeScope();

            builder.Register(c => new BaseLandingAnimationComponent<Slot142ScatterLandingAnimator>(0.GetArray<int>(), false,
                new[] {1, 31}))
                .Named<ILandingAnimator>(RegularLandingAnimatorKey).InstancePerLifetimeScope();
            // Builds the icon list for LandedIconComponent from the flattened gift ids plus icons
            // 1 and 31, passed with the "anim" and "anticipation" names.
            builder.Register(c =>
            {
                var icons = c.Resolve<Slot203Config>().FreeSpins.GiftsProgressiveIconsIds.SelectMany(x => x.ToList())
                    .ToList();
                // Duplicates are not removed. Ids [[40,41]] give [40,41,1,31], and if a gift id is
                // already 1 or 31 it appears twice.
                icons.Add(1);
                icons.Add(31);
                return new LandedIconComponent(icons, "anim", "anticipation");
            }).InstancePerLifetimeScope();

            // Every argument except the last is resolved from the container; SubGameId is passed
            // directly, so this requestor always carries the same id the config was loaded with.
            builder.Register(c => new MultiEngineSpinRequestor(
                    c.Resolve<ISpinFacadeProvider>(),
                    c.Resolve<ICheatAreaProvider>(),
                    c.Resolve<IMultiplierDataProvider>(),
                    c.Resolve<IBetManagerProvider>(),
                    c.Resolve<IStageHolder>(),
                    c.Resolve<IMultiEngineResponseHolder>(),
                    c.Resolve<IMultiEngineReelMapping>(),
                    c.Resolve<IMultiReelEngine>(),
                    c.Resolve<IMultiEngineSlotParams>(),
                    c.Resolve<IResponseProvider<SpinResponse>>(),
                    SubGameId))
                .As<Core.BaseGame.GameStateMachine.ISpinRequestor<SpinResponse>>().InstancePerLifetimeScope();
        }
    }
}
