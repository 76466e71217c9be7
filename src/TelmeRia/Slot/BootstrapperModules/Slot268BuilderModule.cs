/*
 * Registers the services for machine 268 as an Autofac module. These cover state-machine behaviors
 * and adapters, transition and state controllers, walking-wild icon controllers, jackpot and
 * denomination parts, anticipation, the scatter game, good fortune and free-spin pieces. Load runs
 * the base module's registrations first and then adds its own. Configuration sections are taken
 * from a single Slot268Config loaded per lifetime scope by MachineId, so every config-backed
 * service in one scope reads the same loaded object. String constants serve as Autofac names that
 * tie a registration to the factory lambdas resolving it, and lambdas run only at resolve time, so
 * a named service may be registered after the lambda that asks for it.
 */
using Autofac;
using Autofac.Core;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Slot.Anticipation;
using TelmeRia.Shared.Slot.Anticipation.Calculator;
using TelmeRia.Shared.Slot.Anticipation.Config;
using TelmeRia.Shared.Slot.Anticipation.ReelAnticipator;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.Jackpots.StateMachine;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.RespinsSlot.EventSenders;
using TelmeRia.Shared.Slot.RespinsSlot.ExtraWin;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.Slot268;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Slot.Slot.Slot182.Bugs;
using TelmeRia.Slot.Slot.Slot221;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot260.Anticipation;
using TelmeRia.Slot.Slot.Slot268;
using TelmeRia.Slot.Slot.Slot268.Conditions;
using TelmeRia.Slot.Slot.Slot268.FakeReels;
using TelmeRia.Slot.Slot.Slot268.FooterEventSender;
using TelmeRia.Slot.Slot.Slot268.FreeSpin;
using TelmeRia.Slot.Slot.Slot268.FreeSpin.WalkingWild;
using TelmeRia.Slot.Slot.Slot268.GameConfigIconEnumerator;
using TelmeRia.Slot.Slot.Slot268.GoodFortune;
using TelmeRia.Slot.Slot.Slot268.Jackpot;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination;
using TelmeRia.Slot.Slot.Slot268.Jackpot.Progressive;
using TelmeRia.Slot.Slot.Slot268.Moving;
using TelmeRia.Slot.Slot.Slot268.ReSpinsBackground;
using TelmeRia.Slot.Slot.Slot268.ReSpinsPanel;
using TelmeRia.Slot.Slot.Slot268.ReSpinsPopups;
using TelmeRia.Slot.Slot.Slot268.ScatterGame;
using TelmeRia.Slot.Slot.Slot268.StateControllers;
using TelmeRia.Slot.Slot.Slot268.StateMachine;
using TelmeRia.Slot.Slot.Slot268.TransitionControllers;
using TelmeRia.Slot.Slot.Slot268.WinLines;
using TelmeRia.Slot.Slot.Slot269.Fortune;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ReelsEngine;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Autofac calls Load with the ContainerBuilder being configured; every component registration
    /// made here uses InstancePerLifetimeScope, so each scope gets one shared instance per
    /// registration.
    /// </summary>
    public class Slot268BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Names of the three naming-convention registrations; the same strings are used to resolve
        /// them in the icon-controller lambdas, so a rename must be applied at both ends.
        /// </summary>
        private const string RightToLeft = "RightToLeft";
        private const string LeftToRight = "LeftToRight";
        private const string Collision = "Collision";

        /// <summary>
        /// Names of the base-feature walking-wild icon controllers, which
        /// Slot268WalkingWildController resolves by these exact keys.
        /// </summary>
        private const string RightToLeftController = "RightToLeftController";
        private const string LeftToRightController = "LeftToRightController";
        private const string CollisionController = "CollisionController";

        /// <summary>
        /// Free-spin counterparts of the names above, kept distinct so the free-spin controllers,
        /// built on another scene container, do not take over the base-feature keys.
        /// </summary>
        private const string RightToLeftFreeSpinsController = "RightToLeftFreeSpinsController";
        private const string LeftToRightFreeSpinsController = "LeftToRightFreeSpinsController";
        private const string CollisionFreeSpinsController = "CollisionFreeSpinsController";

        /// <summary>
        /// Scene container names passed as the first argument of each movable icons controller: the
        /// base-feature trio uses the first, the free-spin trio the second.
        /// </summary>
        private const string WalkingWildsFeatureContainerName = "walking_wilds_feature";
        private const string WalkingWildsFsContainerName = "walking_wilds_fs";

        /// <summary>
        /// Used both to load Slot268Config and as the int parameter of the scatter game controller;
        /// because it is virtual, a derived module that overrides it changes both uses at once.
        /// </summary>
        protected virtual int MachineId => 268;

        /// <summary>
        /// Name of the regular stop transition controller and the key the plain
        /// ReferenceTransitionController resolves it by.
        /// </summary>
        private const string RegularStop = "RegularStop";

        /// <summary>
        /// If the base module registers any of the same services, the registrations below come
        /// later and become the default for single resolves.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            // Anticipation services come from their own module, and the anticipation factory,
            // calculator and controller below are added to the same builder after it.
            builder.RegisterModule<AnticipationModule>();

            // Both modules are closed over SpinResponse, like the state-machine behaviors and
            // transitions registered in this class.
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();
            // Each IStateMachineBehavior registration adds another implementation instead of
            // replacing the previous one; this method adds six: re-spin, re-spin extra win,
            // jackpot, re-spin jackpot, Slot268 and the Slot269 good-fortune behavior further
            // down.
            builder.RegisterType<ReSpinGameStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<ReSpinExtraWinStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<RespinsGenericGameStateMachineAdapter<SpinResponse>>().As<IGameStateMachineAdapter>().InstancePerLifetimeScope();
            // The adapter registered just above is what this component is paired with; it replaces
            // the base game logic component under BaseGameLogicComponent.
            builder.RegisterType<GameStateMachineAdapterComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinFreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<JackpotStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<ReSpinsJackpotStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268StateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ReSpinsRecoveryEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ReSpinsEndEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ReSpinsStartEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268FreeSpinJackpotPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            // The ScatterIcons of this IGraphicsSlotParams instance are what the
            // AnticipationController further down receives as icon indices.
            builder.RegisterType<Slot268SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            builder.RegisterType<Slot137FooterComponent<Slot144Footer>>().As<FooterComponent>().InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot221RegularAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot221ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot221BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            builder.RegisterType<StartSlotPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot221JackpotTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268ReSpinsPopupDataProvider>().InstancePerLifetimeScope();

            // Built by hand because its constructor takes plain values that autowiring cannot
            // supply; the flag, the count and both arrays are passed as written and are the same
            // in every scope.
            builder.Register(c => new ParametricSingleLandingAnimationComponent<ParametricLandingAnimator>(false, 3,
                    new int[] { 1, 0, 1, 0, 1 }, new int[] { 1 }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();


            // The icon list, the animation name and the two state names are fixed literals passed
            // straight to the constructor.
            builder.Register(c => new LandedIconComponent(
                    new List<int> { 1 }, "anim", new[] { "anticipation", "transition" }
                )).InstancePerLifetimeScope();

            // Loads the custom config once per scope through ISlotConfigManager with MachineId;
            // each following registration hands out one section of it, and a section that is null
            // makes its resolve throw, since Autofac rejects null from a delegate registration.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot268Config>(MachineId))
                .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot268Config>().Regular)
                .As<ISlot268RegularConfig>()
                .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot268Config>().ReSpins)
                .As<ISlot268ReSpinsConfig>()
                .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot268Config>().Jackpot)
                .As<ISlot268JackpotConfig>()
                .InstancePerLifetimeScope();
            // Registered without As, so this section is exposed only under the declared type of
            // the property; ScatterGameConfig below is exposed the same way.
            builder.Register(c => c.Resolve<Slot268Config>().ManualReelCalculatorConfig)
                .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot268Config>().Anticipation)
                .As<IAnticipationConfig>()
                .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot268Config>().FreeSpinConfig)
                .As<ISlot268FreeSpinConfig>()
                .InstancePerLifetimeScope();
            builder.Register(c => c.Resolve<Slot268Config>().ScatterGameConfig)
                .InstancePerLifetimeScope();

            // The three registrations share one type and differ only in the string constructor
            // argument (r2l, l2r, collision) and their name. Each is also exposed as the unnamed
            // interface, so a plain resolve of IMovableIconsNameConvention returns the last one,
            // the collision convention.
            builder.RegisterType<MovableIconsNameConvention>()
                .As<IMovableIconsNameConvention>()
                .WithParameter(new TypedParameter(typeof(string), "r2l"))
                .Named<IMovableIconsNameConvention>(RightToLeft)
                .InstancePerLifetimeScope();
            builder.RegisterType<MovableIconsNameConvention>()
                .As<IMovableIconsNameConvention>()
                .WithParameter(new TypedParameter(typeof(string), "l2r"))
                .Named<IMovableIconsNameConvention>(LeftToRight)
                .InstancePerLifetimeScope();
            builder.RegisterType<MovableIconsNameConvention>()
                .As<IMovableIconsNameConvention>()
                .WithParameter(new TypedParameter(typeof(string), "collision"))
                .Named<IMovableIconsNameConvention>(Collision)
                .InstancePerLifetimeScope();
            // One sound controller per scope, handed to both the base-feature and the free-spin
            // walking-wild controllers.
            builder.RegisterType<Slot268WalkingWildSoundController>().AsSelf().InstancePerLifetimeScope();
            // Base-feature right-to-left controller, built on the walking_wilds_feature container
            // with the r2l naming convention.
            builder.Register(c => new RightToLeftIconsController(
                    WalkingWildsFeatureContainerName, 
                    c.Resolve<ISlotSceneProvider>(), 
                    c.Resolve<ISlot268RegularConfig>(),
                    c.ResolveNamed<IMovableIconsNameConvention>(RightToLeft)
                ))
                .As<IMovableIconsController>()
                .Named<IMovableIconsController>(RightToLeftController)
                .InstancePerLifetimeScope();
            builder.Register(c => new LeftToRightIconsController(
                    WalkingWildsFeatureContainerName,
                    c.Resolve<ISlotSceneProvider>(), 
                    c.Resolve<ISlot268RegularConfig>(),
                    c.ResolveNamed<IMovableIconsNameConvention>(LeftToRight)
                ))
                .As<IMovableIconsController>()
                .Named<IMovableIconsController>(LeftToRightController)
                .InstancePerLifetimeScope();
            // The collision controller reuses RightToLeftIconsController and differs from the
            // first registration only in its collision naming convention and its name.
            builder.Register(c => new RightToLeftIconsController(
                    WalkingWildsFeatureContainerName,
                    c.Resolve<ISlotSceneProvider>(),
                    c.Resolve<ISlot268RegularConfig>(),
                    c.ResolveNamed<IMovableIconsNameConvention>(Collision)
                ))
                .As<IMovableIconsController>()
                .Named<IMovableIconsController>(CollisionController)
                .InstancePerLifetimeScope();

            // Arguments are positional: frame pulse, regular and re-spins config, the
            // right-to-left and left-to-right controllers, the sound controller, then the
            // collision controller last. Swapping two keys still compiles and resolves without
            // error but hands the wrong controller to each position.
            builder.Register(c => new Slot268WalkingWildController(
                c.Resolve<IFramePulse>(),
                c.Resolve<ISlot268RegularConfig>(),
                c.Resolve<ISlot268ReSpinsConfig>(),
                c.ResolveNamed<IMovableIconsController>(RightToLeftController),
                c.ResolveNamed<IMovableIconsController>(LeftToRightController),
                c.Resolve<Slot268WalkingWildSoundController>(),
                 c.ResolveNamed<IMovableIconsController>(CollisionController)
                ))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot268WalkingWildComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268ReSpinsPopupController>().As<IReSpinsPopupController>().InstancePerLifetimeScope();
            // Select pairs each name with its index, and PositionalParameter(index + 1, name)
            // binds it to a zero-based constructor position: bg to 1, bg_0 to 2, bg_1 to 3, bg_2
            // to 4. Position 0 gets no value here and is left to the container.
            builder.RegisterType<Slot268CustomBackgroundComponent>()
                .WithParameters(new[] { "bg", "bg_0", "bg_1", "bg_2" }.Select((i, index) => new PositionalParameter(index + 1, i)))
                .InstancePerLifetimeScope();

            // ResolvedParameter.ForKeyed fills the IReelSoundModel constructor argument from the
            // service keyed FreeSpinsSounds; the regular stop transition controller uses
            // RegularSounds instead.
            builder.RegisterType<Slot268RegularWinLineActionProvider>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("FreeSpinsSounds"))
                .As<ISlotActionProvider<WinLineActionType>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot268ReSpinCounterNameConvention>()
                .As<ISlot137RespinCounterNameConvention>()
                .InstancePerLifetimeScope();
            // The value 500 binds by parameter name, so the constructor parameter must be called
            // updateDelay; under any other name Autofac tries to resolve it from the container
            // instead.
            builder.RegisterType<Slot268ReSpinsCounterPanelComponent>()
                .WithParameter("updateDelay", 500)
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot268DenominationStateComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268DenominationInitComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268DenominationComponent>().InstancePerLifetimeScope();
            // Exposed both as itself and as IDenominationController; the conditional jackpot
            // controller below takes it through the interface.
            builder.RegisterType<Slot268DenominationController>()
                .AsSelf()
                .As<IDenominationController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot268DenominationDataProvider>()
                .AsSelf()
                .As<IDenominationDataProvider>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot268JackpotIndicatorSwitcher>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268JackpotPanelSwitcher>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268JackpotProgressiveController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268JackpotsStateController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268JackpotUiControllerFactory>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268JackpotDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268JackpotInitComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268JackpotProgressiveController>().InstancePerLifetimeScope();
            // Enumerable.Range(0, 5) yields 0, 1, 2, 3, 4. TypedParameter.From binds it by its
            // static type IEnumerable<int>, so it only matches a constructor parameter declared
            // with exactly that type.
            builder.RegisterType<Slot268JackpotsUiController>()
                .WithParameter(TypedParameter.From(Enumerable.Range(0, 5)))
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot268JackpotExpectedWinComponent>().InstancePerLifetimeScope();

            // The tooltip, progressive and conditional controllers are all registered as
            // ISlot268JackpotProgressiveController; a single resolve returns the last one, the
            // conditional controller, while a collection resolve returns all three.
            builder.RegisterType<Slot268JackpotTooltipController>()
                .AsSelf()
                .As<ISlot268JackpotProgressiveController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot268JackpotProgressiveController>()
                .AsSelf()
                .As<ISlot268JackpotProgressiveController>()
                .InstancePerLifetimeScope();
            // Its two inner controllers are taken by concrete type, both registered AsSelf above.
            // Resolving them through the interface would return this conditional controller itself
            // and recurse. Within a scope, the wrapped instances are the same ones other consumers
            // of those concrete types receive.
            builder.Register(c => new Slot268ConditionalJackpotController(
                    c.Resolve<Slot268JackpotProgressiveController>(),
                    c.Resolve<Slot268JackpotTooltipController>(),
                    c.Resolve<IDenominationController>()))
                .As<ISlot268JackpotProgressiveController>()
                .InstancePerLifetimeScope();

            // Transition and state controllers are added to the same builder by the two helper
            // methods below.
            RegisterTransitionControllers(builder);
            RegisterStateControllers(builder);

            builder.RegisterType<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            // The Slot260 anticipator factory is reused, built from the reel engine, scene
            // provider and UI control factory of the same scope.
            builder.Register(c => new Slot260AnticipatorFactory(
                    c.Resolve<IReelEngine>(),
                    c.Resolve<ISlotSceneProvider>(),
                    c.Resolve<SlotUiControlFactory>()))
                .As<IReelAnticipatorFactory>()
                .InstancePerLifetimeScope();

            // This calculator is the IAnticipatorCalculator passed to the AnticipationController
            // below.
            builder.RegisterType<ManualReelCalculator>()
                .As<IAnticipatorCalculator>()
                .InstancePerLifetimeScope();
            // The first argument maps each scatter icon of the registered IGraphicsSlotParams to
            // its IconIndex, so the controller receives plain indices instead of icon objects.
            builder.Register(c => new AnticipationController(
                    c.Resolve<IGraphicsSlotParams>().ScatterIcons.ToConvertedList(icon => icon.IconIndex),
                    c.Resolve<IAnticipatorCalculator>(),
                    c.Resolve<IAnticipationProvider>()
                ))
                .As<IAnticipationController>()
                .InstancePerLifetimeScope();

            // Binds MachineId, 268 unless overridden, to the controller's int constructor
            // parameter by type.
            builder.RegisterType<Slot268ScatterGameController>()
                .WithParameter(TypedParameter.From(MachineId))
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot268ScatterGameDataProvider>().InstancePerLifetimeScope();

            // Good fortune mixes the Slot268 UI control and controller with the Slot269 data
            // provider and state-machine behavior.
            builder.RegisterType<Slot268GoodFortuneUiControl>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268GoodFortuneController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot269GoodFortuneDataProvider>().As<ISlot269GoodFortuneDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot269GoodFortuneStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();

            builder.RegisterType<Slot137SoundComponent>().InstancePerLifetimeScope();
            // The two fixed sound names are passed in this order to the constructor.
            builder.Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_bg", "reels_spin_1")).InstancePerLifetimeScope();
            builder.RegisterType<FakeReelsController>().As<IFakeReelsController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268FakeReelProvider>().As<IFakeReelsProvider>().InstancePerLifetimeScope();

            builder.RegisterType<Slot268FallingWildsController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268FallingWildsAnimationProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268FreeSpinCounterPanelController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot268FreeSpinsCounterPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot268WalkingWildFreeSpinsComponent>().InstancePerLifetimeScope();
            // Same argument order as the base-feature walking-wild controller, but with the
            // free-spin config in place of the re-spins config and the three free-spin-named icon
            // controllers. Those are registered after this lambda, which is fine because it only
            // runs when the controller is resolved.
            builder.Register(c => new Slot268WalkingWildFreeSpinsController(
                c.Resolve<IFramePulse>(),
                c.Resolve<ISlot268RegularConfig>(),
                c.Resolve<ISlot268FreeSpinConfig>(),
                c.ResolveNamed<IMovableIconsController>(RightToLeftFreeSpinsController),
                c.ResolveNamed<IMovableIconsController>(LeftToRightFreeSpinsController),
                c.Resolve<Slot268WalkingWildSoundController>(),
                c.ResolveNamed<IMovableIconsController>(CollisionFreeSpinsController)
            ))
                .InstancePerLifetimeScope();

            // The free-spin icon controllers mirror the base-feature trio and reuse the same
            // regular config and naming conventions; only the scene container, walking_wilds_fs,
            // differs.
            builder.Register(c => new RightToLeftIconsController(
                    WalkingWildsFsContainerName,
                    c.Resolve<ISlotSceneProvider>(),
                    c.Resolve<ISlot268RegularConfig>(),
                    c.ResolveNamed<IMovableIconsNameConvention>(RightToLeft)
                ))
                .As<IMovableIconsController>()
                .Named<IMovableIconsController>(RightToLeftFreeSpinsController)
                .InstancePerLifetimeScope();
            builder.Register(c => new LeftToRightIconsController(
                    WalkingWildsFsContainerName,
                    c.Resolve<ISlotSceneProvider>(),
                    c.Resolve<ISlot268RegularConfig>(),
                    c.ResolveNamed<IMovableIconsNameConvention>(LeftToRight)
                ))
                .As<IMovableIconsController>()
                .Named<IMovableIconsController>(LeftToRightFreeSpinsController)
                .InstancePerLifetimeScope();
            // As in the base feature, the free-spin collision controller is a
            // RightToLeftIconsController built with the collision naming convention.
            builder.Register(c => new RightToLeftIconsController(
                    WalkingWildsFsContainerName,
                    c.Resolve<ISlotSceneProvider>(),
                    c.Resolve<ISlot268RegularConfig>(),
                    c.ResolveNamed<IMovableIconsNameConvention>(Collision)
                ))
                .As<IMovableIconsController>()
                .Named<IMovableIconsController>(CollisionFreeSpinsController)
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Every transition controller is added as ITransitionController; some are also exposed as
        /// themselves or by name so the reference controllers can reach them.
        /// </summary>
        private static void RegisterTransitionControllers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot268StopEndReSpinsTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot268BeginReSpinsTransitionController>()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // Exposed as ITransitionController for direct use and, under the RegularStop name as
            // TransitionControllerBase, for the reference controller at the end of this method;
            // its IReelSoundModel argument comes from the RegularSounds key.
            builder.RegisterType<Slot268RegularStopTransitionController>()
                .WithParameter(ResolvedParameter.ForKeyed<IReelSoundModel>("RegularSounds"))
                .As<ITransitionController>()
                .Named<TransitionControllerBase>(RegularStop)
                .InstancePerLifetimeScope();

            // Also exposed under its own type, the same type used as the argument of the two
            // generic reference controllers below.
            builder.RegisterType<Slot268ReSpinsTransitionController>()
                .AsSelf()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // Each reference controller gets a TransitionIndex naming a transition type and its
            // from and to states. This one uses ConditionalResponseTransition from Stop to
            // Jackpot, and the next uses StopToFreeSpin from Stop to FreeSpin. Both are added as
            // further ITransitionController entries and replace nothing.
            builder.RegisterType<ReferenceTransitionController<Slot268ReSpinsTransitionController>>()
                .WithParameter(
                    TypedParameter.From(
                        TransitionIndex.FromType<ConditionalResponseTransition<SpinResponse>>(
                            "Stop",
                            "Jackpot")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ReferenceTransitionController<Slot268ReSpinsTransitionController>>()
                .WithParameter(
                    TypedParameter.From(
                        TransitionIndex.FromType<StopToFreeSpin<SpinResponse>>(
                            "Stop", 
                            "FreeSpin")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();

            // The non-generic form takes its target from the RegularStop key and applies it to
            // MakeRequestToStopScatter, from MakeRequest to Stop; the key must match the Named
            // call above, or resolving this controller fails.
            builder.RegisterType<ReferenceTransitionController>()
                .WithParameter(ResolvedParameter.ForKeyed<TransitionControllerBase>(RegularStop))
                .WithParameter(
                    TypedParameter.From(
                        TransitionIndex.FromType<MakeRequestToStopScatter<SpinResponse>>(
                            "MakeRequest", 
                            "Stop")))
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// All five state controllers share the IStateMachineStateController service, so each is
        /// added alongside the others and a collection resolve returns all five.
        /// </summary>
        private static void RegisterStateControllers(ContainerBuilder builder)
        {
            builder.RegisterType<Slot268JackpotStateController>()
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot268ScatterStateController>()
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot268GoodFortuneStateController>()
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot268FreeSpinRecoveryStateController>()
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot268FreeSpinsStateController>()
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
        }
    }
}
