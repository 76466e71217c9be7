/*
 * Wires the Autofac container for slot machine 277, registering its game modules, its
 * configuration sections, its components and its state-machine transition handling. The module
 * first takes the registrations from its multi-engine base class, then adds or replaces services
 * here. In Autofac, when a service is registered more than once, a plain resolve gets the last
 * registration, while a resolve of a collection gets all of them in order. Almost every
 * registration is InstancePerLifetimeScope, so each game scope shares one instance of each
 * service, including the loaded Slot277Config that all the config sections come from.
 */
using System.Collections.Generic;
using Autofac;
using Autofac.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.ExternalBonusGame;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Popups.StartSlot;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ExtraWinsComponents.Configurations;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.Slot277;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Progress;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Regular;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Switcher;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.ReelNetAPI;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot231.ReelAnimationComponents;
using TelmeRia.Slot.Slot.Slot273.Icons;
using TelmeRia.Slot.Slot.Slot277;
using TelmeRia.Slot.Slot.Slot277.Animations;
using TelmeRia.Slot.Slot.Slot277.Bonus;
using TelmeRia.Slot.Slot.Slot277.FakeReels;
using TelmeRia.Slot.Slot.Slot277.Footer;
using TelmeRia.Slot.Slot.Slot277.GoodFortune;
using TelmeRia.Slot.Slot.Slot277.Icons;
using TelmeRia.Slot.Slot.Slot277.Modules;
using TelmeRia.Slot.Slot.Slot277.Jackpot;
using TelmeRia.Slot.Slot.Slot277.Progress.Workers;
using TelmeRia.Slot.Slot.Slot277.ResponseProvider;
using TelmeRia.Slot.Slot.Slot277.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot277.StartPopup;
using TelmeRia.Slot.Slot.Slot277.StateMachine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot237;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot277BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Key for the named IWorker registration below; the two transition controllers at the end
        /// resolve their worker by this same name, so the strings must match.
        /// </summary>
        private const string SlotStopEventWorker = "SlotStopEventWorker";
        /// <summary>
        /// Used for GameInfo, for loading the custom config, and as an argument to the spin
        /// requestor, so all three refer to the same machine.
        /// </summary>
        private const int MachineId = 277;

        /// <summary>
        /// Autofac calls this once when the module is registered; registrations here take effect
        /// when the container is built.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that any service the base class also registers gets overridden by the
            // later registrations in this method, since Autofac gives a plain resolve the last
            // registration.
            base.Load(builder);

            builder.Register(c => new GameInfo(MachineId))
                .InstancePerLifetimeScope();

            // These generic modules are closed over SpinResponse, the same response type used by
            // the state machine behavior, the spin requestor and the transitions registered below.
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<ExternalBonusGameToCommonBonusAdapterModule<SpinResponse>>();
            builder.RegisterModule<ExtraWinModule<SpinResponse>>();
            builder.RegisterModule<PaytableModule>();

            builder.RegisterModule<StartSlotPopupModule>();

            // The Slot277 feature modules add their own registrations to the same builder.
            builder.RegisterModule<Slot277FreeSpinsModule>();
            builder.RegisterModule<Slot277AverageBetModule>();

            builder.RegisterModule<Slot277SuperBonusModule>();

            builder.RegisterModule<Slot277ScatterModule>();

            builder.RegisterModule<Slot277ProgressionModule>();

            builder.Register(c => new GameInfo(MachineId))
                .InstancePerLifetimeScope();

            // The config is loaded through ISlotConfigManager the first time it is resolved in a
            // scope. Every section registered below reads a property of this one shared instance,
            // not a separate load.
            builder.Register(c => c.Resolve<ISlotConfigManager>()
                .LoadCustomConfig<Slot277Config>(MachineId))
                .InstancePerLifetimeScope();

            // The lambda result is exposed only as IGraphicsSlotParams, so asking for
            // Slot277SlotParams directly will not resolve through this registration.
            builder.Register(c => PostConstructionFactory.Create(
                    () => new Slot277SlotParams(
                        c.Resolve<Slot277Config>()
                            .Regular,
                        c.Resolve<IConditionProvider>())))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // Registered under the property's own type. The Regular section is then resolved by
            // the good fortune, icon enumerator, landed icon and landing animator registrations
            // below.
            builder.Register(c => c.Resolve<Slot277Config>()
                    .Regular)
                .InstancePerLifetimeScope();

            // Because As is called, this section resolves only as ISlot237ChestConfig or
            // ISlot277ProgressConfig and not as its concrete type. Both interfaces return the same
            // instance within a scope.
            builder.Register(c => c.Resolve<Slot277Config>()
                    .Progress)
                .As<ISlot237ChestConfig>()
                .As<ISlot277ProgressConfig>()
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot277Config>()
                    .Jackpot)
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot277Config>()
                    .SlotSwitcher)
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot277Config>()
                    .FreeSpins)
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot277Config>()
                    .SuperFreeSpins)
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot277Config>()
                    .Scatter)
                .InstancePerLifetimeScope();

            builder.Register(c => c.Resolve<Slot277Config>()
                    .Bonus)
                .InstancePerLifetimeScope();

            // The draw order list is fixed here with one entry instead of being read from config.
            builder.Register(c => new MultiEngineIconsDrawOrderComponent(new List<int>
                {
                    1,
                }))
                .InstancePerLifetimeScope();

            // Registered as itself only. The ReelEngineComponentBase service is supplied by a
            // different registration further down.
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();

            builder.RegisterType<OutOfCoinsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot203JackpotTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot277JackpotComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot277BonusExtraWinComponent>().InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot277ModeSwitcherComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot277SlotSwitcher>().InstancePerLifetimeScope();

            builder.RegisterType<Slot273IconsSwitcher>().InstancePerLifetimeScope();
            builder.RegisterType<Slot277ReelSetRangeRandomizer>().InstancePerLifetimeScope();
            builder.RegisterType<ResponseConverter>().InstancePerLifetimeScope();

            // The probability and minimal win multiplier are read from the Regular config when the
            // component is built. Changing the config object afterwards does not reach an instance
            // that already exists.
            builder.Register(c => new Slot277GoodFortuneComponent(
                        c.Resolve<IResponseProvider<SpinResponse>>(),
                        c.Resolve<IConditionProvider>(),
                        c.Resolve<Slot277RegularConfig>().GoodFortuneProbability,
                        c.Resolve<Slot277RegularConfig>().GoodFortuneMinimalWinMultiplier))
                .InstancePerLifetimeScope();

            // Default instance-per-dependency lifetime applies, so each resolve of
            // PaytablePopupController creates a new controller. ExternallyOwned means Autofac will
            // not dispose it when the scope ends.
            builder.RegisterType<PaytablePopupWithCloseSoundController>()
                .As<PaytablePopupController>()
                .ExternallyOwned();

            builder.RegisterType<Slot277ProviderRegistrar>()
                .As<IProviderRegistrar>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277SlotStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<GenericGameStateMachineAdapter<SpinResponse>>()
                .As<IGameStateMachineAdapter>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277ConditionRegistrar>()
                .As<IConditionRegistrar>()
                .InstancePerLifetimeScope();

            builder.RegisterType<DefaultConfigReelsPreparer>()
                .As<IConfigReelsPreparer>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277FakeReelsProvider>()
                .As<IFakeReelsProvider>()
                .InstancePerLifetimeScope();

            builder.RegisterType<MultiEngineFakeReelsController>()
                .As<IFakeReelsController>()
                .InstancePerLifetimeScope();

            // Exposed both as the interface and as its concrete type, and both resolve to the same
            // instance within a scope.
            builder.RegisterType<Slot277JackpotDataProvider>()
                .As<IJackpotDataProvider>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277StartSlotPopupValidator>()
                .As<IStartSlotPopupValidator>()
                .InstancePerLifetimeScope();

            builder.RegisterType<JackpotPanel<Slot277JackpotPanelItem>>()
                .As<IJackpotPanel<Slot277JackpotPanelItem>>()
                .InstancePerLifetimeScope();

            // Consumers asking for FooterComponent get this generic wrapper around Slot277Footer
            // instead.
            builder.RegisterType<FooterWithGameStateMachine<Slot277Footer>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            // This pattern repeats down to the bonus animation: each subclass is registered under
            // its base type, so code that asks for the base type receives the Slot277-specific or
            // reused variant.
            builder.RegisterType<IconModelComponentWithoutRecreation>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ConditionalRandomSlotSoundComponent>()
                .As<RandomSlotSoundsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<GameStateMachineAdapterComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            // Constructed directly with a fixed flag and exposed as ReelEngineComponentBase, so
            // this instance is separate from the MultiEngineDefaultReelEngineComponent registered
            // above.
            builder.Register((c) => new MultiEngineReelEngineComponent(true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();

            // The enumerated icon range comes from StartRangeIcon and EndRangeIcon in the Regular
            // config. The shared IConfigReelsPreparer is the DefaultConfigReelsPreparer registered
            // above.
            builder.Register((c) => new Slot277IconEnumeratorComponent(
                    c.Resolve<IConfigReelsPreparer>(),
                    c.Resolve<Slot277RegularConfig>().StartRangeIcon,
                    c.Resolve<Slot277RegularConfig>().EndRangeIcon
                )).As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot231RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot277BonusAnimationComponent>()
                .As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();

            // The two strings are the animation names passed with the landed icons list from the
            // Regular config.
            builder.Register(c => new LandedIconComponent(
                        c.Resolve<Slot277RegularConfig>().LandedIcons,
                        "anim",
                        "anticipation"))
                .InstancePerLifetimeScope();

            // First of two ILandingAnimator registrations. This one uses the Regular engine
            // indexes, the Slot277-specific animator, a five-entry array alternating 1 and 0, and
            // a fixed single-entry array.
            builder.Register(c => new ParametricLandingAnimationComponent<Slot277ParametricLandingAnimator>(
                        c.Resolve<Slot277RegularConfig>().EngineIndex.GetArray(),
                        false,
                        3,
                        new[]
                        {
                            1, 0, 1, 0, 1,
                        },
                        new[]
                        {
                            1,
                        }
                    )
                )
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // Second ILandingAnimator registration, for the free spins engine indexes. It passes
            // an all-ones five-entry array and takes the last argument from BoxesIndexes in the
            // config. A plain resolve of ILandingAnimator returns this one, and a collection
            // resolve returns both, regular first.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                        c.Resolve<Slot277FreeSpinsConfig>().EngineIndex.GetArray(),
                        false,
                        1,
                        new[]
                        {
                            1, 1, 1, 1, 1,
                        },
                        c.Resolve<Slot277FreeSpinsConfig>().BoxesIndexes
                    )
                )
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // Built by hand rather than with RegisterType, so the machine id and the trailing -1
            // can be passed next to the resolved services. Any of these services missing from the
            // container fails the resolve.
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
                        MachineId,
                        -1))
                .As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();

            // The background holder and the default and free spin state names come from the
            // switcher config, while the respin state name is fixed here.
            builder.Register(c => new CustomBackgroundComponent(
                        c.Resolve<Slot277SlotSwitcherConfig>().BackgroundStatesHolderName,
                        c.Resolve<Slot277SlotSwitcherConfig>().BackgroundDefaultState,
                        c.Resolve<Slot277SlotSwitcherConfig>().BackgroundFreeSpinState,
                        "respin"))
                .InstancePerLifetimeScope();

            // Registered only under the name, so it can be resolved just by asking for the named
            // IWorker and not by its type or as a plain IWorker.
            builder.RegisterType<Slot277SlotStopEventSenderWorker>()
                .InstancePerLifetimeScope()
                .Named<IWorker>(SlotStopEventWorker);

            // Each WorkerTransitionController is given the named worker and a TransitionIndex, so
            // the controller is tied to one conditional response transition, here BigWin to Idle.
            // Since the worker is per lifetime scope, both controllers share one worker instance.
            builder.RegisterType<WorkerTransitionController>().As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(SlotStopEventWorker))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("BigWin", "Idle")))
                .InstancePerLifetimeScope();

            // Same setup as above for the MegaWin to Idle transition. Because both controllers are
            // registered as ITransitionController, a collection resolve yields both, and a plain
            // resolve yields only this one.
            builder.RegisterType<WorkerTransitionController>().As<ITransitionController>()
                .WithParameter(ResolvedParameter.ForNamed<IWorker>(SlotStopEventWorker))
                .WithParameter(TypedParameter.From(TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>("MegaWin", "Idle")))
                .InstancePerLifetimeScope();
        }
    }
}
