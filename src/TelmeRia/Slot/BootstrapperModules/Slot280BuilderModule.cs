/*
 * Wires the slot 280 game into an Autofac container. Load first runs the shared multi-engine
 * registrations, then adds the game's sub-modules, then its own components, and finally calls the
 * private Register helpers. Almost every component is registered per lifetime scope, so all
 * consumers in one scope share one instance of it. One Slot280Config, loaded with MachineId, feeds
 * several consumers: the config sections, the draw-order list, the landing animators and the
 * nudging index. The spin requestor gets the same MachineId.
 */
using Autofac;
using Autofac.Core;
using ZALVETIA.Common.Architecture.BootStrapper.Module;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.Loggers;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Minigame;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Common.Configuration;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.Actions.Actions;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Actions.EnvironmentComponents;
using TelmeRia.Shared.Slot.Actions.Lines;
using TelmeRia.Shared.Slot.Actions.Lines.Animations;
using TelmeRia.Shared.Slot.Actions.ReelsPreProcessors;
using TelmeRia.Shared.Slot.AddWild;
using TelmeRia.Shared.Slot.Actions.Stops;
using TelmeRia.Shared.Slot.Actions.Stops.SoundComponents;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.EnablingComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.Warp.ReelStripController;
using TelmeRia.Shared.Slot.Warp.WarpEnginesController;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.ExtraWinsComponents.Configurations;
using TelmeRia.Shared.Slot.LinesManager;
using TelmeRia.Shared.Slot.RandomReelsModifier;
using TelmeRia.Shared.Slot.ReelEngineComponents;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor.Configuration;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Warp;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Warp.Configuration;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Warp.LandingsController;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Wins.WinPresenters;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Shared.Slot.Symbols;
using TelmeRia.Shared.Slot.WheelsController;
using static TelmeRia.Shared.Utils;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.LockItLink;
using TelmeRia.Slot.Components.LockItLink.Config;
using TelmeRia.Slot.Components.LockItLink.Rect;
using TelmeRia.Slot.Components.Queue;
using TelmeRia.Slot.Components.Until;
using TelmeRia.Slot.Components.WildAnimators;
using TelmeRia.Slot.Components.WildAnimators.Configuration;
using TelmeRia.Slot.Components.WildAnimators.ResultReelsController;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.EnvironmentSwitcher.GameStateMachine;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Features;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Magnet;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MysteryMultiplier;
using TelmeRia.Slot.NetCreditsComponents;
using TelmeRia.Slot.ReelsEngine;
using TelmeRia.Slot.SelectGame;
using TelmeRia.Slot.Slot.Slot104.Boosts;
using TelmeRia.Slot.Slot.Slot104.Footers;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot156.Config;
using TelmeRia.Slot.Slot.Slot166.Boosts;
using TelmeRia.Slot.Slot.Slot166.CommandComponents;
using TelmeRia.Slot.Slot.Slot166.Common;
using TelmeRia.Slot.Slot.Slot170.ExtraWinComponents;
using TelmeRia.Slot.Slot.Slot180.Boosts;
using TelmeRia.Slot.Slot.Slot180.Footer;
using TelmeRia.Slot.Slot.Slot183;
using TelmeRia.Slot.Slot.Slot191;
using TelmeRia.Slot.Slot.Slot193;
using TelmeRia.Slot.Slot.Slot193.Boosts;
using TelmeRia.Slot.Slot.Slot193.Boosts.ActionProviders;
using TelmeRia.Slot.Slot.Slot196;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Slot.Slot.Slot200.GameStateMachineActionProvider;
using TelmeRia.Slot.Slot.Slot211.Animations;
using TelmeRia.Slot.Slot.Slot219.BoostsSpeedControllers;
using TelmeRia.Slot.Slot.Slot219.Settings;
using TelmeRia.Slot.Slot.Slot223.Footer;
using TelmeRia.Slot.Slot.Slot242.BoostsComponents;
using TelmeRia.Slot.Slot.Slot242.Footer;
using TelmeRia.Slot.Slot.Slot252;
using TelmeRia.Slot.Slot.Slot252.Footer;
using TelmeRia.Slot.Slot.Slot258.GameStateMachineActionProvider;
using TelmeRia.Slot.Slot.Slot258.Slot258Actions;
using TelmeRia.Slot.Slot.Slot258.Slot258Actions.ActionEnvironment;
using TelmeRia.Slot.Slot.Slot258.Slot258Actions.ActionEnvironmentComponents;
using TelmeRia.Slot.Slot.Slot258.Slot258Actions.WinsControllers;
using TelmeRia.Slot.Slot.Slot265;
using TelmeRia.Slot.Slot.Slot267.BoostComponents;
using TelmeRia.Slot.Slot.Slot272.Footer;
using TelmeRia.Slot.Slot.Slot278.Boost;
using TelmeRia.Slot.Slot.Slot280.Animations;
using TelmeRia.Slot.Slot.Slot280.CashIcons;
using TelmeRia.Slot.Slot.Slot280.Conditions;
using TelmeRia.Slot.Slot.Slot280.Config;
using TelmeRia.Slot.Slot.Slot280.Config.Icons;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot3;
using TelmeRia.Slot.Slot.Slot280.Config.Regular;
using TelmeRia.Slot.Slot.Slot280.Config.Respin;
using TelmeRia.Slot.Slot.Slot280.Footer;
using TelmeRia.Slot.Slot.Slot280.Frame;
using TelmeRia.Slot.Slot.Slot280.Frame.Components;
using TelmeRia.Slot.Slot.Slot280.IconEnumerator;
using TelmeRia.Slot.Slot.Slot280.IconModel;
using TelmeRia.Slot.Slot.Slot280.Landing;
using TelmeRia.Slot.Slot.Slot280.Landing.Calculator;
using TelmeRia.Slot.Slot.Slot280.Modules;
using TelmeRia.Slot.Slot.Slot280.Music;
using TelmeRia.Slot.Slot.Slot280.ReelsEngine;
using TelmeRia.Slot.Slot.Slot280.SelectGame;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.Slots.AllMine.Nudging;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using TelmeRia.Slot.Slot.Slot280.SpinRequestor;
using TelmeRia.Slot.Slot.Slot280.SpinRequestor.SpinResponses.ResultAdapters;
using TelmeRia.Slot.Slot.Slot280.Warp.LandingsController;
using TelmeRia.Slot.Slot.Slot282.BoostComponents;
using TelmeRia.Slot.Slot.Slot300.ConfigurationParser;
using TelmeRia.Slot.Slot.Slot300.Slot300AnimatorTweaker;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Stops;
using TelmeRia.Slot.Slot.Slot300.Actions;
using TelmeRia.Slot.Slot.Slot300.Configuration;
using TelmeRia.Slot.Slot.Slot300.ExtraWinsComponents;
using TelmeRia.Slot.Slot.Slot300.GameStateMachine;
using TelmeRia.Slot.Slot.Slot300.SelectGame;
using TelmeRia.Slot.Slot.Slot300.Slot300Actions;
using TelmeRia.Slot.Slot.Slot300.Slot300Actions.Actions;
using TelmeRia.Slot.Slot.Slot300.WildAnimators;
using TelmeRia.Slot.Slot.Slot300.WildAnimators.ActionEnvironment;
using TelmeRia.Slot.Slot.Slot300.WildAnimators.AnimationLogic.LogicAnimationStorage;
using TelmeRia.Slot.Slot.Slot300.WinsController;
using TelmeRia.Slot.Sounds;
using Monosyne.Utils.Common;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// The class derives from the multi-engine builder module, so it adds to and overrides the
    /// engine-wide registrations rather than building a container of its own.
    /// </summary>
    public class Slot280BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// The machine id is shared by the config load and the spin requestor.
        /// </summary>
        private int MachineId => 280;
        
        /// <summary>
        /// Nothing here builds an object. Each call only records how to construct a service, and
        /// construction happens on the first resolve inside a lifetime scope. The order of calls
        /// matters only where two registrations expose the same service, because the later one then
        /// takes single resolves.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // The base multi-engine registrations run first, so registrations of the same service
            // in this module come later and win single resolves.
            base.Load(builder);
            // RegisterModule<T> creates each module with its parameterless constructor and lets it
            // add its own registrations to this same builder.
            builder.RegisterModule<StateMachineExtraWinPopupModule>();
            builder.RegisterModule<PaytableModule>();
            // The extra-win module is closed over SpinResponse. That is the same response type
            // used by the spin requestor and the response modifier registered in
            // RegisterSpinRequestor, so all three have to keep the same type argument to work
            // together.
            builder.RegisterModule<ExtraWinModule<SpinResponse>>();
            builder.RegisterModule<AnticipationModule>();
            builder.RegisterModule<Slot280StateMachineModule>();
            builder.RegisterModule<Slot280ConfigurationModule>();
            builder.RegisterModule<Slot280BaseGameModule>();
            builder.RegisterModule<Slot280FreeSpinsModule>();
            builder.RegisterModule<Slot280ReSpinsModule>();
            builder.RegisterModule<Slot280GoodFortuneModule>();
            builder.RegisterModule<Slot280FakeReelsModule>();

            // This is registered only as its own concrete type. The factory lambda below resolves
            // it by that type, so removing this line breaks the IGraphicsSlotParams registration.
            builder.RegisterType<Slot280SlotParams>().InstancePerLifetimeScope();
            // IGraphicsSlotParams is produced by the factory from the scoped Slot280SlotParams.
            // The concrete type and the interface are therefore resolved through one registration
            // chain.
            builder.Register(c => PostConstructionFactory
                         .Create(() => c.Resolve<Slot280SlotParams>()))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // Because of As<FooterComponent>(), this type can be reached only as FooterComponent
            // and not by its concrete type. The same holds for every RegisterType in this module
            // that is followed by As.
            builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>().As<FooterComponent>()
                .InstancePerLifetimeScope();
            // The layout class replaces the centering component's service within each scope. Code
            // that asks for SlotCenteringComponent receives SlotCenteringComponentLayout.
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            // These two are registered as their own types, so consumers have to depend on the
            // concrete classes to receive them.
            builder.RegisterType<FreeDoubleXpStmComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ExtraWinMessagingListenerComponent>().InstancePerLifetimeScope();

            // This is a second registration as FooterComponent after the one above. Autofac
            // resolves a single FooterComponent from the last registration, while an
            // IEnumerable<FooterComponent> receives both.
            builder.RegisterType<Slot137FooterComponent<Slot242Footer>>().As<FooterComponent>().InstancePerLifetimeScope();
            // Components that ask for FooterEventSenderComponent receive this game-specific
            // sender.
            builder.RegisterType<Slot252FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();

            // There is one registration with two services. Resolving TotalWinAnimationComponent
            // and ISlot272TotalWinAnimator in the same scope returns the same object, so state set
            // through one service is visible through the other.
            builder.RegisterType<Slot280TotalWinAnimationComponent>()
                .As<TotalWinAnimationComponent>()
                .As<ISlot272TotalWinAnimator>()
                .InstancePerLifetimeScope();

            // The icon storage and the parser are registered by concrete type and shared within a
            // scope. The icon model component itself is exposed only under its
            // DefaultIconModelComponent base type.
            builder.RegisterType<Slot280IconModelStorage>().InstancePerLifetimeScope();
            builder.RegisterType<Slot280IconConfigurationParser>().InstancePerLifetimeScope();
            builder.RegisterType<Slot280IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            // Consumers depend on the ISlot280SlotSwitcherController interface, so the controller
            // class can be replaced by changing only this line.
            builder.RegisterType<Slot280SlotSwitcherController>().As<ISlot280SlotSwitcherController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280SelectGameController>().InstancePerLifetimeScope();

            // Code asking for IConditionRegistrar in a scope receives this registrar.
            builder.RegisterType<Slot280ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
            
            // The icon enumerator and the reel engine are registered under their base-class
            // services. Components written against IconEnumeratorComponent or
            // ReelEngineComponentBase therefore run with the slot 280 versions.
            builder.RegisterType<Slot280IconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<Slot280ReelEngineComponent>().As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            
            // The draw-order list is the super icon ids of all four slot configs joined in order
            // Slot1, Slot2, Slot3, Slot4. Duplicates are kept. For example, lists {7}, {8}, {7}
            // and {} give {7, 8, 7}. Each Resolve returns the same scoped config instance.
            builder.Register(c => new MultiEngineIconsDrawOrderComponent(
                c.Resolve<Slot280IconsConfig>().Slot1.SuperIconsIds
                    .Concat(c.Resolve<Slot280IconsConfig>().Slot2.SuperIconsIds)
                    .Concat(c.Resolve<Slot280IconsConfig>().Slot3.SuperIconsIds)
                    .Concat(c.Resolve<Slot280IconsConfig>().Slot4.SuperIconsIds)
                    .ToList()
            )).InstancePerLifetimeScope();

            // The keyed "RegularSounds" sound model is injected here. Without the key, Autofac
            // would pick the default IReelSoundModel registration.
            builder.RegisterType<Slot280BaseGameActionProvider>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
                .InstancePerLifetimeScope();

            // The music controller and its configuration are registered separately by concrete
            // type. The configuration can be resolved on its own, and it is the same scoped
            // instance that any consumer in the scope receives.
            builder.RegisterType<Slot280GameMusicController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot280GameMusicConfiguration>().InstancePerLifetimeScope();

            // These two sound components are registered as their own types. Consumers have to name
            // the concrete classes to receive them.
            builder.RegisterType<ConditionalWelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ConditionalRandomSlotSoundComponent>().InstancePerLifetimeScope();

            // The helper registrations come after the sub-modules and the components above. Any
            // service a helper registers again therefore takes single resolves over the earlier
            // registrations.
            RegisterConfigs(builder);
            RegisterSpinRequestor(builder);
            RegisterAnimationComponents(builder);
            RegisterNudging(builder);
            RegisterLandingAnimators(builder);
            RegisterCashIcons(builder);
            RegisterAnticipation(builder);
        }

        /// <summary>
        /// Each section is exposed as its own service so that consumers depend on a single section
        /// rather than on the whole Slot280Config.
        /// </summary>
        private void RegisterConfigs(ContainerBuilder builder)
        {
            // Loads the game's own config file once per lifetime scope, using the same machine id
            // that the spin requestor receives. All the config sections registered below come from
            // this one object, so they stay consistent with each other.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot280Config>(MachineId))
                .InstancePerLifetimeScope();
            // A section is registered under the declared type of its property. Its first resolve
            // in a scope reads the property from the scoped Slot280Config, which loads the config
            // if it is not loaded yet, and later resolves reuse that section. If the property
            // returns null, Autofac throws at resolve time because a delegate registration may not
            // return null.
            builder.Register(c => c.Resolve<Slot280Config>().Regular)
                .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot280Config>().Icons).InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot280Config>().Respin).InstancePerLifetimeScope();
            // The lock-it-link section is a single registration exposed under two interfaces. Code
            // asking for either interface gets the same instance within a scope.
            builder.Register(c => c.Resolve<Slot280Config>().LockItLinkConfig).As<IRectLockItLinkConfig>()
                .As<ILockItLinkConfig>().InstancePerLifetimeScope();
            // This section is registered like the others, under the declared type of the
            // Slot269CommonConfig property.
            builder.Register(c => c.Resolve<Slot280Config>().Slot269CommonConfig).InstancePerLifetimeScope();
        }

        /// <summary>
        /// The ResolvedParameter picks only a parameter whose type is exactly
        /// ISlot280SlotModeHolder and fills it with the base-game mode holder. Any other
        /// ISlot280SlotModeHolder registration is bypassed for this constructor, so the requestor
        /// is always built around the base-game holder.
        /// </summary>
        private void RegisterSpinRequestor(ContainerBuilder builder)
        {
            // The TypedParameter matches by type. Every int constructor parameter of
            // Slot280SpinRequestor receives MachineId (280), so adding a second int parameter
            // would silently receive 280 too.
            builder.RegisterType<Slot280SpinRequestor>()
                .WithParameter(new TypedParameter(typeof(int), MachineId))
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(ISlot280SlotModeHolder),
                    (p, c) => c.Resolve<Slot280BaseGameModeHolder>()))
                .As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();

            // The Autofac decorator wraps the Slot280SpinRequestor registered above. Anything
            // resolving ISpinRequestor<SpinResponse> receives MultiEngineDecoratorSpinRequestor,
            // which holds the inner requestor.
            builder.RegisterDecorator<
                MultiEngineDecoratorSpinRequestor,
                ISpinRequestor<SpinResponse>>();

            // Components that ask for IResponseModifier<SpinResponse> receive this modifier. It is
            // a separate service from the decorated requestor above.
            builder.RegisterType<Slot280ResponseModifier>()
                .As<IResponseModifier<SpinResponse>>()
                .InstancePerLifetimeScope();
        }
        
        /// <summary>
        /// Both animation components take over the services of their base classes. Code built on
        /// RegularSpinAnimationComponent or BonusAnimationComponent runs the slot 280 animations in
        /// this scope.
        /// </summary>
        private void RegisterAnimationComponents(ContainerBuilder builder)
        {
            builder.RegisterType<Slot280RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280BonusAnimationComponent>()
                .As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();
        }

        private void RegisterNudging(ContainerBuilder builder)
        {
            // The nudging component's dependencies on icon operations and on the slot actions
            // helper are met through these interface registrations.
            builder.RegisterType<Slot280IconOperationsComponent>().As<IIconOperationsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<NullSlotActionsHelper>().As<ISlotActionsHelper>().InstancePerLifetimeScope();

            // The IList<int> parameter always gets a new one-element list holding the Slot3 free
            // spins nudging icon index. It is built on each construction, which happens once per
            // scope.
            builder.RegisterType<Slot280OrdinaryNudgingComponent>()
                .WithParameter(new ResolvedParameter(
                    (p, c) => p.ParameterType == typeof(IList<int>),
                    (p, c) =>
                    {
                        // The index is read from the Slot3 icons config when the component is
                        // constructed. For example, an index of 4 gives the constructor the list
                        // {4}.
                        var freeSpinsNudgingIconIndex = c.Resolve<ISlot280Slot3IconsConfig>().FreeSpinsNudgingIconIndex;
                        return new List<int> { freeSpinsNudgingIconIndex };
                    }))
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// This method registers eight ILandingAnimator components: four base-game ones followed by
        /// four respin ones. An IEnumerable&lt;ILandingAnimator&gt; receives them in that order. A
        /// single resolve returns the last one registered, which is the BaseGameMode4 respin
        /// animator.
        /// </summary>
        private void RegisterLandingAnimators(ContainerBuilder builder)
        {
            builder.RegisterType<Slot280LandedIconComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            // The landing calculator factories are named so that each animator below can choose
            // WildHowl or AllMineGold. The names are the constants in the Landing class.
            builder.RegisterType<Slot280WHCalculatorFactory>().Named<ISlot280LandingCalculatorFactory>(Landing.WildHowl).InstancePerLifetimeScope();
            // The named registrations are found only through ResolveNamed with the exact same
            // string. A plain Resolve<ISlot280LandingCalculatorFactory> does not return either
            // factory.
            builder.RegisterType<Slot280AMGCalculatorFactory>().Named<ISlot280LandingCalculatorFactory>(Landing.AllMineGold).InstancePerLifetimeScope();
            
            #region BaseGame
            
            // Base game landing animators use fixed engine indexes 0 to 3, one per slot config.
            // Slots 1 and 2 use the WildHowl calculator with reel mask {0, 1, 1, 1, 0}. Slots 3
            // and 4 use AllMineGold with {1, 1, 1, 1, 1}. Each engine index has to stay paired
            // with the super icon ids of the matching slot.
            builder.Register(c =>
                    new Slot280LandingAnimationComponent(new[] { 0 }, false, c.ResolveNamed<ISlot280LandingCalculatorFactory>(Landing.WildHowl),
                        c.Resolve<IMultiIconModel>(), 3, new[] { 0, 1, 1, 1, 0 },
                        c.Resolve<Slot280IconsConfig>().Slot1.SuperIconsIds.ToArray())
                )
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // The second base-game engine uses the same WildHowl calculator and mask as the first,
            // paired with the Slot2 super icon ids.
            builder.Register(c =>
                    new Slot280LandingAnimationComponent(new[] { 1 }, false, c.ResolveNamed<ISlot280LandingCalculatorFactory>(Landing.WildHowl),
                        c.Resolve<IMultiIconModel>(), 3, new[] { 0, 1, 1, 1, 0 },
                        c.Resolve<Slot280IconsConfig>().Slot2.SuperIconsIds.ToArray())
                )
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // From this registration on, the AllMineGold calculator is used and every mask entry
            // is 1. The second and fifth arguments, false and 3, are the same in all eight
            // animators.
            builder.Register(c =>
                    new Slot280LandingAnimationComponent(new[] { 2 }, false, c.ResolveNamed<ISlot280LandingCalculatorFactory>(Landing.AllMineGold),
                        c.Resolve<IMultiIconModel>(), 3, new[] { 1, 1, 1, 1, 1 },
                        c.Resolve<Slot280IconsConfig>().Slot3.SuperIconsIds.ToArray())
                )
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // ToArray copies the Slot4 id list into a new array. Later changes to the config's
            // list therefore do not reach this animator.
            builder.Register(c =>
                    new Slot280LandingAnimationComponent(new[] { 3 }, false, c.ResolveNamed<ISlot280LandingCalculatorFactory>(Landing.AllMineGold),
                        c.Resolve<IMultiIconModel>(), 3, new[] { 1, 1, 1, 1, 1 },
                        c.Resolve<Slot280IconsConfig>().Slot4.SuperIconsIds.ToArray())
                )
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            #endregion
            
            #region ReSpin
            // The respin animators take their engine indexes from the configurator for each base
            // game mode instead of fixed values. Calculator, mask and super icon ids follow the
            // same per-slot pairing as the base game region.
            builder.Register(c =>
                        new Slot280LandingAnimationComponent(
                            c.Resolve<Slot280SlotConfigurator>().GetEngineIndexesByMode(Slot280GameMode.BaseGameMode1), false, c.ResolveNamed<ISlot280LandingCalculatorFactory>(Landing.WildHowl),
                            c.Resolve<IMultiIconModel>(), 3, new[] { 0, 1, 1, 1, 0 },
                            c.Resolve<Slot280IconsConfig>().Slot1.SuperIconsIds.ToArray())
                    )
                    .As<ILandingAnimator>()
                    .InstancePerLifetimeScope();

            // GetEngineIndexesByMode runs once, when this scoped animator is built. The animator
            // keeps whatever indexes the configurator returned at that moment.
            builder.Register(c =>
                        new Slot280LandingAnimationComponent(
                            c.Resolve<Slot280SlotConfigurator>().GetEngineIndexesByMode(Slot280GameMode.BaseGameMode2), false, c.ResolveNamed<ISlot280LandingCalculatorFactory>(Landing.WildHowl),
                            c.Resolve<IMultiIconModel>(), 3, new[] { 0, 1, 1, 1, 0 },
                            c.Resolve<Slot280IconsConfig>().Slot2.SuperIconsIds.ToArray())
                    )
                    .As<ILandingAnimator>()
                    .InstancePerLifetimeScope();

            // The BaseGameMode3 respin animator pairs the AllMineGold calculator with the Slot3
            // super icon ids, the same pairing as engine index 2 in the base game.
            builder.Register(c =>
                        new Slot280LandingAnimationComponent(
                            c.Resolve<Slot280SlotConfigurator>().GetEngineIndexesByMode(Slot280GameMode.BaseGameMode3), false, c.ResolveNamed<ISlot280LandingCalculatorFactory>(Landing.AllMineGold),
                            c.Resolve<IMultiIconModel>(), 3, new[] { 1, 1, 1, 1, 1 },
                            c.Resolve<Slot280IconsConfig>().Slot3.SuperIconsIds.ToArray())
                    )
                    .As<ILandingAnimator>()
                    .InstancePerLifetimeScope();

            // Because this is the last ILandingAnimator registration, it is the one a single,
            // non-collection resolve returns.
            builder.Register(c =>
                        new Slot280LandingAnimationComponent(
                            c.Resolve<Slot280SlotConfigurator>().GetEngineIndexesByMode(Slot280GameMode.BaseGameMode4), false, c.ResolveNamed<ISlot280LandingCalculatorFactory>(Landing.AllMineGold),
                            c.Resolve<IMultiIconModel>(), 3, new[] { 1, 1, 1, 1, 1 },
                            c.Resolve<Slot280IconsConfig>().Slot4.SuperIconsIds.ToArray())
                    )
                    .As<ILandingAnimator>()
                    .InstancePerLifetimeScope();
            
            #endregion
        }

        /// <summary>
        /// This method connects the cash icons component to its controller through a named
        /// registration, which keeps the controller out of unnamed resolves.
        /// </summary>
        private void RegisterCashIcons(ContainerBuilder builder)
        {
            // The cash icon controller is registered only under the WildHowl name. The component
            // below asks for that name explicitly, so an unnamed ICashIconsController resolve does
            // not find it.
            builder.RegisterType<Slot280CashIconsController>().Named<ICashIconsController>(CashIcons.WildHowl).InstancePerLifetimeScope();
            
            // ForNamed fills only the ICashIconsController parameter. The component therefore
            // shares the scope's single named controller with any other ResolveNamed call using
            // CashIcons.WildHowl.
            builder.RegisterType<Slot280CashIconsComponent>()
                .WithParameter(ResolvedParameter.ForNamed<ICashIconsController>(CashIcons.WildHowl)).InstancePerLifetimeScope();
        }

        /// <summary>
        /// This method registers the frame pipeline, made up of clear and show components, the
        /// positioned-item controller with its processor and calculator, and the frame containers,
        /// all shared within a scope.
        /// </summary>
        private void RegisterAnticipation(ContainerBuilder builder)
        {
            builder.RegisterType<Slot280ClearFramesComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot280ShowFramesComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot280PositionedItemController>().InstancePerLifetimeScope();
            // The processor and the calculator are registered under interfaces, so the item
            // controller or other consumers can depend on ISlot280PositionedItemProcessor and
            // ISlot280PositionedItemCalculator rather than on the frame classes.
            builder.RegisterType<Slot280FrameProcessor>().As<ISlot280PositionedItemProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<Slot280FramePositionCalculator>().As<ISlot280PositionedItemCalculator>().InstancePerLifetimeScope();
            // The enhanced frame container is registered once, by concrete type. This is separate
            // from the five per-mode containers that follow.
            builder.RegisterType<Slot280EnhancedFrameContainer>().InstancePerLifetimeScope();

            // Slot280EnhancedFrameModeContainer is registered five times, differing only in the
            // Slot280GameMode passed. A plain Resolve returns the last one (BaseGameMode4);
            // IEnumerable<Slot280EnhancedFrameModeContainer> receives all five in registration
            // order.
            builder.RegisterType<Slot280EnhancedFrameModeContainer>()
                .WithParameter(new TypedParameter(typeof(Slot280GameMode), Slot280GameMode.BaseGameMixedMode))
                .InstancePerLifetimeScope();

            // Each of these registrations keeps its own scoped instance. Resolving the collection
            // builds five separate containers that share no instance with each other.
            builder.RegisterType<Slot280EnhancedFrameModeContainer>()
                .WithParameter(new TypedParameter(typeof(Slot280GameMode), Slot280GameMode.BaseGameMode1))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280EnhancedFrameModeContainer>()
                .WithParameter(new TypedParameter(typeof(Slot280GameMode), Slot280GameMode.BaseGameMode2))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280EnhancedFrameModeContainer>()
                .WithParameter(new TypedParameter(typeof(Slot280GameMode), Slot280GameMode.BaseGameMode3))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot280EnhancedFrameModeContainer>()
                .WithParameter(new TypedParameter(typeof(Slot280GameMode), Slot280GameMode.BaseGameMode4))
                .InstancePerLifetimeScope();
        }
        
        /// <summary>
        /// CashIcons and Landing both use the string "WildHowl". They key different service types,
        /// so the names do not clash.
        /// </summary>
        private class CashIcons
        {
            /// <summary>
            /// These constants are the names used when registering and resolving cash icon
            /// controllers. A lookup succeeds only when its string matches the registration name
            /// exactly.
            /// </summary>
            public const string WildHowl = "WildHowl";
            public const string VegasFireworks = "VegasFireworks";
        }
        
        /// <summary>
        /// The name constants for landing calculator factories are used both in the Named
        /// registrations and in every ResolveNamed call in RegisterLandingAnimators. Changing a
        /// value here changes both sides together.
        /// </summary>
        private class Landing
        {
            /// <summary>
            /// Each animator that uses the WildHowl factory resolves it by this name.
            /// </summary>
            public const string WildHowl = "WildHowl";
            /// <summary>
            /// The AllMineGold factory is registered and resolved under this name.
            /// </summary>
            public const string AllMineGold = "AllMineGold";
        }
    }
}
