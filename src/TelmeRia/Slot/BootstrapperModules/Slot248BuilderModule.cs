/*
 * Registers the Autofac components for slot 248 on top of the multi-engine base set. base.Load
 * runs first. This module then adds the extra-win popup module, the custom config, and the
 * landing, animation, sound, train, jackpot, respin-detector and response-validator components.
 * Every component registration here is InstancePerLifetimeScope, so each lifetime scope gets one
 * instance of it. A registration exposed under several services hands that same instance to all of
 * them. Later Autofac registrations of a service become its default, so entries here take over
 * from base registrations of the same service.
 */
using System.Collections.Generic;
using System.Linq;

using Autofac;

using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot.SlotCommon.Slot248;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot163.Animations;
using TelmeRia.Slot.Slot.Slot190.Animations;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot218;
using TelmeRia.Slot.Slot.Slot240;
using TelmeRia.Slot.Slot.Slot248;
using TelmeRia.Slot.Slot.Slot248.Train;
using TelmeRia.Slot.Slot.Slot270.ResponseValidator;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Provides dependencies for slot 248.
    /// </summary>
    public class Slot248BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// This id is passed to LoadCustomConfig. It is virtual so a derived module can load a
        /// different config while reusing every registration below.
        /// </summary>
        protected virtual int MachineId => 248;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs the base registrations first, so any service registered again below becomes the
            // default when it is resolved singly.
            base.Load(builder);

            builder.RegisterModule<ExtraWinPopupModule>();

            // Loads the config for MachineId lazily on first resolve in each scope. Because this
            // is one registration with two services, Slot248Config and ITrainCarriages give the
            // same object within a scope.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot248Config>(MachineId))
                .As<Slot248Config>()
                .As<ITrainCarriages>()
                .InstancePerLifetimeScope();

            // The slot params are created through PostConstructionFactory.Create from a
            // constructor delegate, once per lifetime scope.
            builder.Register(c => PostConstructionFactory.Create(() => new Slot248SlotParams()))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // The list {1} here, the array {1} passed to the landing animator below and the list
            // {1} given to the draw-order component all carry the same single value.
            builder.Register(c => new LandedIconComponent(new List<int> { 1 }, "anim", new[] { "anticipation" }))
                .InstancePerLifetimeScope();

            builder
                .Register(
                    c => new BaseSingleLandingAnimationComponent<TelmeRia.Slot.Slot.Slot248.LandingAnimator.Slot248LandingAnimator>(
                        false,
                        new[] { 1 }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            builder.Register(
                    c => new MultiEngineIconsDrawOrderComponent(
                        new List<int>
                        {
                            1,
                        }))
                .InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot200IconModelComponentWithoutRecreation>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<RespinMultiEngineGameStateMachineComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot.Slot240.FreeSpins.InitialReelsSetter>()
                .As<Slot.Slot240.FreeSpins.IInitialReelsSetter>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<Slot137FooterComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<MultiEngineLineRendererComponent>()
                .InstancePerLifetimeScope();

            // TypedParameter.From(0) supplies 0 to the constructor's int parameter, and the
            // container fills the other parameters.
            builder
                .RegisterType<Slot218MultiEngineDefaultReelEngineComponent>()
                .WithParameter(TypedParameter.From(0))
                .InstancePerLifetimeScope();

            builder.RegisterType<TotalWinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RandomSlotSoundsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot240RegularSpinAnimationComponent>()
                .As<Actions.Lines.Animations.RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot190RespinFreeSpinAnimationComponent>()
                .As<Actions.Lines.Animations.FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot163ScatterAnimationComponent>()
                .As<Actions.Lines.Animations.ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            // Select pairs each string with its index: "free_spins_bg" goes to constructor
            // position 0, "reels_spin_1" to 1 and "respin_background" to 2. Reordering the array
            // reorders the arguments.
            builder.RegisterType<Slot137SoundComponent>()
                .WithParameters(
                    new[] { "free_spins_bg", "reels_spin_1", "respin_background" }
                        .Select((i, index) => new PositionalParameter(index, i)))
                .InstancePerLifetimeScope();

            // AsSelf next to As<ITrainController> lets consumers ask for the interface or the
            // concrete class and receive the same scoped instance. The prize provider and train
            // sound registrations below follow the same pattern.
            builder.RegisterType<Slot248TrainControllerComponent>()
                .As<ITrainController>()
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot248Switcher>()
                .InstancePerLifetimeScope();

            // IActivityReSpinDetector is registered again further down with
            // ReSpinsActivityEngineDetector. A single resolve gets that later one, while
            // IEnumerable<IActivityReSpinDetector> returns both in registration order.
            builder.RegisterType<ReSpinsInactivityEngineDetector>()
                .As<IActivityReSpinDetector>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot218RespinWinLinesPlayer>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RespinExperienceComponent>()
                .As<ExperienceComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot248IconCorrector>()
                .InstancePerLifetimeScope();

            builder.RegisterType<StartSlotPopupComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot203JackpotTooltipComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot248JackpotsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot248FreeSpinsComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<TrainPrizesProviderComponent>()
                .As<ITrainPrizes>()
                .AsSelf()
                .InstancePerLifetimeScope();

            // This is registered after ReSpinsInactivityEngineDetector, so it is the default
            // IActivityReSpinDetector for single resolves.
            builder
                .RegisterType<ReSpinsActivityEngineDetector>()
                .As<IActivityReSpinDetector>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<FreeSpinsActivityEngineDetector>()
                .As<IActivityFreeSpinsDetector>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot248TrainSoundComponent>()
                .As<ITrainSound>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.RegisterType<ResponseValidatorComponent>()
                .InstancePerLifetimeScope();
            // Provides the IResponseValidator implementation for this slot, alongside the
            // ResponseValidatorComponent registered just above.
            builder.RegisterType<Slot248ResponseValidator>()
                .As<IResponseValidator>()
                .InstancePerLifetimeScope();
        }
    }
}
