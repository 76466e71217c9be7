/*
 * Configures the dependency container for one multi-engine slot game. It first applies the
 * inherited registrations, then adds or replaces services for its params, state machine, reel
 * engine, animations, sounds, domino feature and wheel bonus. Every registration is per lifetime
 * scope, so each scope builds one instance of a service and gives it to every consumer in that
 * scope. The lambda registrations resolve other scoped services from the context, which ties the
 * domino feature and the denomination component to the same panel and timer instances.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.DominoFeature;
using TelmeRia.Shared.Slot.Components.DominoFeature.Map;
using TelmeRia.Shared.Slot.Components.DominoFeature.Panel;
using TelmeRia.Shared.Slot.Components.DominoFeature.Timer;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot119;
using TelmeRia.Slot.Slot.Slot154.Animation;
using TelmeRia.Slot.Slot.Slot164;
using TelmeRia.Slot.Slot.Slot164.Animations;
using TelmeRia.Slot.Slot.Slot164.Scatter;
using TelmeRia.Slot.Slot.Slot166;
using TelmeRia.Slot.Slot.Slot166.Jackpot;
using TelmeRia.Slot.Slot.Slot166.Progress;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SoundsComponents;
using Monosyne;
using Slots.Common;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;
using System.Collections.Generic;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Only Load is overridden, so all other behaviour comes from the multi-engine base module.
    /// </summary>
    public class Slot164BuilderModule : MultiEngineComponentsBuilderModule
    {
        protected  override void Load(ContainerBuilder builder)
        {
            // The base registrations run first. Autofac's default is that the last registration
            // wins, so each As<T>() below replaces whatever the base registered for that service;
            // calling this later would let the base override these choices.
            base.Load(builder);

            // This is a lambda registration because the params need the wild reels table as a
            // constructor argument. It is exposed only as IGraphicsSlotParams, so resolving
            // Slot164SlotParams by its concrete type would not find it.
            builder.Register(c => PostConstructionFactory.Create(() => new Slot164SlotParams(Slot164Constants.WildReelsTable))).As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            // The flag is passed straight to the constructor as true, while the slot 166 module
            // supplies false through a typed parameter instead.
            builder.Register(c => new ProgressiveStateMachineStartBonusComponent(true)).As<StartBonusComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot164IconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot164GameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot164ReelEngineComponent>().As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Game119NetAPIProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot164ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot164FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot164BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            // These registrations have no As clause, so the services can be resolved only by their
            // own concrete types.
            builder.RegisterType<SpinSoundModelsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot164FreeSpinsSlotSwitcherComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot164WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().InstancePerLifetimeScope();
            // AsSelf matches the default of the plain registrations around it. These scoped timer
            // and panel instances are the ones injected into the domino feature further down.
            builder.RegisterType<DominoTimerComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<DominoPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<DominoMapComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot164WheelOfFortuneComponent>().InstancePerLifetimeScope();

            // The offset and scale vectors are fixed at registration, so changing them means
            // editing this call; the slot 166 module passes its own vectors.
            builder.Register(c => new ScaleComponent(new Vector2D(-35f, 3f), new Vector2D(1.1f, 1.1f))).InstancePerLifetimeScope();
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new string[] {"reels_spin_0" })).InstancePerLifetimeScope();
            builder.Register(c => new MultiEngineIconsDrawOrderComponent(new List<int>() { 1 })).InstancePerLifetimeScope();
            // The event aggregator is resolved from the current scope, so the wheel bonus gets the
            // same aggregator instance as every other consumer in that scope.
            builder.Register(c => new Slot164WheelOfFortuneBonus(c.Resolve<IEventAggregator>(), new List<int>() { 1 })).AsSelf().InstancePerLifetimeScope();
            // The panel and timer are resolved from the context rather than created here, so the
            // feature shares each scope's single instances with any other consumer.
            builder.Register(c => new DominoFeatureComponent(c.Resolve<DominoPanelComponent>(), c.Resolve<DominoTimerComponent>(), 0)).InstancePerLifetimeScope();
            // Within a scope this gets the same DominoPanelComponent instance as the domino
            // feature, so both work on one panel; the DenominationHelper is created fresh for each
            // scope.
            builder.Register(c => new DominoDenominationComponent(new DenominationHelper(3), c.Resolve<DominoPanelComponent>())).InstancePerLifetimeScope();
            builder.Register(c => new LandedIconComponent(new List<int>() { 1 }, "anim", new string[] { "anticipation" })).InstancePerLifetimeScope();
            // This is registered after the base as ILandingAnimator, so it becomes the default for
            // a single ILandingAnimator resolve.
            builder.Register(c => new BaseLandingAnimationComponent<ConditionalLandingAnimator>(TypeExtensions.GetArray<int>(0), false, new int[] { 1 })).As<ILandingAnimator>().InstancePerLifetimeScope();
        }
    }
}
