/*
 * Configures an Autofac container for slot machine 263. It first applies the inherited
 * registrations and the generic state-machine and extra-win modules. It then registers this
 * machine's spin requestor, reel engine, config, wheel, jackpot, scatter, footer, animation, sound
 * and background components, and finally the landing animations and stop-wheel transition. Nearly
 * every registration is per lifetime scope, so components resolved in one scope share instances.
 * Several types are exposed under more than one service so that consumers of each interface reach
 * the same object.
 */
using Autofac;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.SlotCommon.Slot222.Config;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot129;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot214.Animations;
using TelmeRia.Slot.Slot.Slot221;
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.Slot.Slot263;
using TelmeRia.Slot.Slot.Slot263.Footer;
using TelmeRia.Slot.Slot.Slot263.Jackpot;
using TelmeRia.Slot.Slot.Slot263.Scatter;
using TelmeRia.Slot.Slot.Slot263.StateMachine;
using TelmeRia.Slot.Slot.Slot263.Transitions;
using TelmeRia.Slot.Slot.Slot263.Wheel;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Slots.Common.StagesBase;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot263BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Passed to the spin requestor, the custom config loader and the wheel-of-fortune data
        /// provider, so changing it changes all three together.
        /// </summary>
        private int MachineId => 263;

        protected override void Load(ContainerBuilder builder)
        {
            // Calling the base first means the registrations below are added after the inherited
            // ones. Under Autofac's default, where the last registration of a service wins, these
            // registrations take effect over any base defaults for the same service.
            base.Load(builder);
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();

            builder.RegisterType<FreeDoubleXpStmComponent>().InstancePerLifetimeScope();

            builder.RegisterType<NewGameStateMachineAdapterComponent>().As<EnvironmentComponents.BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot263WheelStateMachineBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();

            // Built with a lambda because the constructor takes the integer machine id, which the
            // container has no registration for; the other five arguments are resolved from the
            // current scope.
            builder.Register(c => new SpinRequestor(
                    c.Resolve<ISpinFacadeProvider>(),
                    c.Resolve<IBetManagerProvider>(),
                    c.Resolve<IMultiplierDataProvider>(),
                    c.Resolve<ICheatAreaProvider>(),
                    c.Resolve<IStageHolder>(),
                    MachineId
                )).As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot263SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot263ConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();

            builder.RegisterType<RightIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            // One scoped footer instance serves both as the FooterComponent and as the
            // ITotalWinController.
            builder.RegisterType<Slot263FooterComponent>().As<FooterComponent>().As<ITotalWinController>().InstancePerLifetimeScope();

            // The rhombus reel engine is constructed directly with the height constant from
            // Slot129Constants and a fresh offset calculator, and replaces the
            // ReelEngineComponentBase service for this machine.
            builder.Register(c => new RhombusReelEngineComponent(Slot129Constants.ReelsHeight, new RhombusReelEngineOffsetCalculator(), true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();

            // Reads the value from the Slot263Config resolved in the same scope, so it always
            // matches the config loaded for this machine.
            builder.Register(c => c.Resolve<Slot263Config>().AnticipationMaxIconForWin)
                .As<ISlot222AnticipationMaxIconForWinConfig>()
                .InstancePerLifetimeScope();

            // The custom config is loaded once per scope and exposed as itself and as three config
            // interfaces, so all of them read the same loaded object.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot263Config>(MachineId))
                .AsSelf()
                .As<IWheelOfFortuneConfig>()
                .As<ILandingIconsConfig>()
                .As<ISlot263JackpotConfig>()
                .InstancePerLifetimeScope();


            builder.RegisterType<Slot221ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot263RegularAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            // Exposed as both FreeSpinAnimationComponent and ILineAnimator, sharing one instance
            // per scope.
            builder.RegisterType<Slot263FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().As<ILineAnimator>().InstancePerLifetimeScope();

            builder.RegisterType<FooterLockerBridge>().InstancePerLifetimeScope();

            builder.RegisterType<Slot263WheelTextController>().InstancePerLifetimeScope();

            // This has no lifetime setting, so every resolve creates a new instance. The wheels
            // manager depends on that to get two separate controllers.
            builder.RegisterType<Slot263WheelController>()
                .AsSelf()
                .As<ISlot263WheelController>();

            builder.RegisterType<Slot263WheelDataProvider>().As<ISlot263WheelDataProvider>().InstancePerLifetimeScope();
            builder.RegisterType<Slot263SpheresController>().As<ISlot263SpheresController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot263WheelAnimationsController>().As<ISlot263WheelAnimationsController>().InstancePerLifetimeScope();

            // Constructed by hand so that each wheel controller gets its own string argument.
            // TypedParameter fills the controller's string constructor parameter with "wheel_0" or
            // "wheel_1", and the remaining constructor arguments are resolved normally.
            builder.Register(c => new Slot263WheelsManager(
                c.Resolve<ISlot263WheelAnimationsController>(),
                c.Resolve<Slot263WheelController>(new TypedParameter(typeof(string), "wheel_0")),
                c.Resolve<Slot263WheelController>(new TypedParameter(typeof(string), "wheel_1")),
                c.Resolve<ISlot263WheelDataProvider>(),
                c.Resolve<ISlotSceneProvider>(),
                c.Resolve<Slot263Config>(),
                c.Resolve<IStageHolder>(),
                c.Resolve<IFramePulse>()
            )).As<ISlot263WheelsManager>().InstancePerLifetimeScope();

            // Registered both as itself and as an ISlotActionProvider, so consumers of either
            // service share the same scoped instance.
            builder.RegisterType<Slot263WheelComponent>()
                .AsSelf()
                .As<ISlotActionProvider>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ManualExtraWinController>().As<IManualExtraWinController>().InstancePerLifetimeScope();

            builder.RegisterType<Slot263JackpotController>().As<ISlot263JackpotController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot263JackpotComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot263ScatterGameController>().As<IScatterGameController>().InstancePerLifetimeScope();

            builder.RegisterType<Slot263WheelOfFortuneController>().As<IWheelOfFortuneController>().InstancePerLifetimeScope();
            // The int constructor parameter is supplied as the machine id, since no int is
            // registered.
            builder.RegisterType<Slot263WheelOfFortuneDataProvider>()
                .As<IWheelOfFortuneDataProvider>()
                .WithParameter(new TypedParameter(typeof(int), MachineId))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot137SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ConditionalWelcomeSoundComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot263WheelAnticipationComponent>().InstancePerLifetimeScope();

            // The four names are passed straight to the background component's constructor.
            builder.Register(c => new CustomBackgroundComponent(
                "reels_bg",
                "regular_reels",
                "fs_reels",
                "respin"
            )).InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            // The landing animation and transition registrations are kept in separate helpers, and
            // both run after everything above.
            BuildLandingAnimation(builder);
            BuildTransition(builder);
        }

        private void BuildLandingAnimation(ContainerBuilder builder)
        {
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            // Flattens every list in the landing-icon config into one list without repeats. For
            // example, entries [a, b] and [b, c] give [a, b, c]. The strings "anim" and
            // "anticipation" are passed through unchanged.
            builder.Register(c => new LandedIconComponent(c.Resolve<ILandingIconsConfig>().LandingIcons
                    .SelectMany(kvp => kvp.Value)
                    .Distinct()
                    .ToList(),
                "anim", new[] { "anticipation" })).InstancePerLifetimeScope();

            // Only the Scatter entry of the landing-icon config is copied into an array for this
            // single landing animator, which is exposed as ILandingAnimator.
            builder.Register(c => new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(false,
                c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Scatter].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
        }

        private void BuildTransition(ContainerBuilder builder)
        {
            // Exposed as itself and as ITransitionController, so code asking for the concrete
            // controller and the transition machinery use the same scoped instance.
            builder.RegisterType<Slot263StopWheelTransitionController>()
                .AsSelf()
                .As<ITransitionController>()
                .InstancePerLifetimeScope();
        }
    }
}
