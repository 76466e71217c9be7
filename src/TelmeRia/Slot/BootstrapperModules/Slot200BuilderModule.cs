/*
 * Builds the Autofac registrations for slot 200 on top of the multi-engine base module. The base
 * runs first, so any service registered again here becomes the default that Autofac resolves,
 * because the last registration wins. Every component is registered per lifetime scope, so all
 * consumers within one scope share a single instance. Several components are exposed under both an
 * interface and their concrete type. The lambda registrations further down resolve those
 * interfaces from the same scope to build components whose remaining constructor arguments are
 * fixed here.
 */
using System.Collections.Generic;
using System.IO;
using Autofac;
using TelmeRia.Core.Components;
using TelmeRia.Minigame.Configs;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BoardGame;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot129.NonAnticipator;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Slot.Slot.Slot190.Animations;
using TelmeRia.Slot.Slot.Slot200;
using TelmeRia.Slot.Slot.Slot200.Monopoly;
using TelmeRia.Slot.Slot.Slot200.Quests;
using TelmeRia.Slot.Slot.Slot80;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Components;
using Monosyne.Components.Interfaces;
using Monosyne.Serialization.DynamicSerializer;
using Monosyne.Utils;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot200BuilderModule : MultiEngineComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The base must load first so that the registrations below replace its defaults for
            // the same service types, rather than being replaced by them.
            base.Load(builder);
       
            builder.Register(c =>
            {
	            // The object built through PostConstructionFactory.Create is one registration
	            // exposed as two services. Within a scope, asking for Slot200SlotParams or for
	            // IGraphicsSlotParams returns the same instance.
	            return PostConstructionFactory.Create(() => new Slot200SlotParams());
            }).AsSelf().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // Replaces the StartBonusComponent service with the stubbed progressive state machine
            // variant.
            builder.RegisterType<StubbedProgressiveStateMachineStartBonusComponent>().As<StartBonusComponent>()
                .InstancePerLifetimeScope();
  
            builder.RegisterType<Slot200IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinsAutoSpinAnimationComponent>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<Slot200FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot200IconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            // Registering with both As and AsSelf lets consumers of the interface and of the
            // concrete type get the same object per scope. The hotspot and sticky-icon lambdas
            // below depend on this.
            builder.RegisterType<Slot200ReSpinsAnimationComponent>().As<IRespinAnimation>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot200HotspotAnimationComponent>().As<IHotspotAnimation>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot200StikyIconAnimatorComponent>().As<IStikyIconAnimator>().AsSelf().InstancePerLifetimeScope();
            // One instance serves both as IBoardGameCollectStatusProvider and under its own type.
            builder.RegisterType<Slot200ModelRequestHelperComponent>().As<IBoardGameCollectStatusProvider>().AsSelf()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot200QuestAnimationComponent>().As<IQuestAnimation>().AsSelf()
                .InstancePerLifetimeScope();

            // The reels processor registered here is resolved by the game state machine
            // registration further down.
            builder.RegisterType<Slot200ViewReelsProcessor>().As<ISlot200ViewReelsProcessor>().InstancePerLifetimeScope();
            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();

            builder.RegisterType<MultiEngineLineRendererComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot200IconCorrector>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ValueAnimatorFactory>().InstancePerLifetimeScope();
            builder.RegisterType<Slot200EnginesSwitcher>().InstancePerLifetimeScope();
            builder.RegisterType<Slot200InfoPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot200MonopolyControlComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MonopolyStarterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot200JackpotConfig>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
	        builder.RegisterType<Slot200QuestsLogicComponent>().InstancePerLifetimeScope();
			// TypedParameter.From(0) supplies the int constructor argument by type. All other
			// parameters are still resolved from the container.
			builder.RegisterType<Slot200MultiEngineReelsTouchAreaComponent>().WithParameter(TypedParameter.From(0)).As<ReelsTouchAreaComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot190RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot200RespinFreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<NonAnticipatorBonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            // Lambda registrations skip Autofac's constructor selection. Arguments written here
            // are fixed, and only what is passed through c.Resolve comes from the container.
            builder.Register(c => new MultiEngineReelEngineComponent(true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Vector2D(-30, -9), new Vector2D(1.08f, 1.08f))).InstancePerLifetimeScope();
            // Resolving IStikyIconAnimator yields the Slot200StikyIconAnimatorComponent instance
            // registered above for this scope.
            builder.Register(c => new Slot200StickyIconComponent(c.Resolve<IStikyIconAnimator>())).InstancePerLifetimeScope();
            // Receives the scope's Slot200HotspotAnimationComponent through IHotspotAnimation,
            // along with the literal 13.
            builder.Register(c => new HotspotLogicComponent(c.Resolve<IHotspotAnimation>(), 13)).InstancePerLifetimeScope();
            // Combines the static Slot200Constants.JackpotProgressiveIds with the per-scope
            // Slot200JackpotConfig registered earlier.
            builder.Register(c => new Slot200JackpotComponent(Slot200Constants.JackpotProgressiveIds, c.Resolve<Slot200JackpotConfig>())).InstancePerLifetimeScope();
            builder.Register(c => new MultiEngineDefaultReelEngineComponent(0)).InstancePerLifetimeScope();
            // Exposed only as BaseGameLogicComponent. It takes the Slot200ViewReelsProcessor
            // through its interface, plus the literal 4.
            builder.Register(c => new Slot200RespinMultiEngineGameStateMachineComponent(c.Resolve<ISlot200ViewReelsProcessor>(), 4)).As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            // Passes an empty list as the first argument and a one-element array holding 16 as the
            // second.
            builder.Register(c => new MultiEngineStickyIconsDrawOrderComponent(new List<int>(), new[] { 16 })).InstancePerLifetimeScope();
            builder.Register(c => new LandedIconComponent(new List<int>() { 12, 2, 16, 3, 4, 5, 13 }, "anim",
                new[] { "anticipation" })).InstancePerLifetimeScope();
            // Two BaseLandingAnimationComponent registrations share the ILandingAnimator service.
            // Resolving IEnumerable<ILandingAnimator> returns both, in registration order. A
            // single ILandingAnimator resolves to the later one. This first registration receives
            // the list {0} and the array {12}.
            builder.Register(c => new BaseLandingAnimationComponent<Slot200ConditionalLandingAnimator>(new List<int>() { 0 }, false, new[] { 12 })).As<ILandingAnimator>().InstancePerLifetimeScope();
            // This second registration receives Slot200Constants.RespinsEngines and the array {2}.
            // As the later registration, it is what a plain ILandingAnimator dependency gets.
            builder.Register(c => new BaseLandingAnimationComponent<Slot200ConditionalLandingAnimator>(Slot200Constants.RespinsEngines, false, new[] { 2 })).As<ILandingAnimator>().InstancePerLifetimeScope();
		}
    }
}
