/*
 * Registers the 155 slot's services in Autofac on top of the multi-engine module. It mixes its own
 * components with ones reused from the 137 slot, such as the reel engine, footer and sound. Every
 * registration lives once per lifetime scope, so the sticky-icon component built by a lambda gets
 * the same cash and line-border instances the scope hands out elsewhere. The custom config is
 * loaded by the id that SubGameId returns.
 */
namespace TelmeRia.Slot.BootstrapperModules
{
    using System.Collections.Generic;
    using System.Linq;
    using Autofac;
    using TelmeRia.Core;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared;
    using TelmeRia.Shared.BootstrapperModules;
    using TelmeRia.Shared.Managers;
    using TelmeRia.Shared.Slot.EnvironmentComponents;
    using TelmeRia.Shared.Slot.SlotEventSenders;
    using TelmeRia.Slot.Actions.Lines.Animations;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.Components.LandingAnimator;
    using TelmeRia.Slot.EnvironmentComponents;
    using TelmeRia.PririTix;
    using TelmeRia.Slot.Footer;
    using TelmeRia.Slot.MultiEngine;
    using TelmeRia.Slot.SlotCommon;
    using TelmeRia.Slot.Slot.Slot137;
    using TelmeRia.Slot.Slot.Slot137.Footer;
    using TelmeRia.Slot.Slot.Slot137.ReelsEngine;
    using TelmeRia.Slot.Slot.Slot155;
    using TelmeRia.Slot.Slot.Slot155.Animations;
    using TelmeRia.Slot.Slot.Slot155.Landing;
    using Monosyne;
    using Slots.Common;
    using Slots.Common.Utils;
    using TypeExtensions = Slots.Common.Utils.TypeExtensions;

    public class Slot155BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// This id is passed to LoadCustomConfig when the Slot137Config is registered, so a
        /// subclass can override it to load another config through the same module.
        /// </summary>
        protected virtual int SubGameId
        {
            get
            {
                return 155;
            }
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Called before the registrations below so that they, coming later, take precedence
            // over same-typed services from the base module.
            base.Load(builder);

            // The config manager is resolved inside the lambda, so the config is loaded only when
            // it is first needed in a scope.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot137Config>(SubGameId)).InstancePerLifetimeScope();

            builder.Register(c => PostConstructionFactory.Create(() => new Slot155SlotParams())).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // Exposed both as GameFeatureManager and as itself, so a request for either type in
            // one scope gets the same instance.
            builder.RegisterType<MultiplierManager>()
                .As<GameFeatureManager>()
                .AsSelf()
                .InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Vector2D(-38, 0), new Vector2D(1.1f, 1.1f)))
                .InstancePerLifetimeScope();
            builder.Register(c => new LandedIconComponent(Slot155Helper.LandedIcons, "anim", "anticipation"))
                .InstancePerLifetimeScope();
            // The array {0, 4} is written again in the sticky-icon registration below, and each
            // component receives its own copy of these values.
            builder.Register(c => new Slot155IconsCashComponent(new[] { 0, 4 }))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot137AnimReelEngineComponent>().InstancePerLifetimeScope();

            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot155FreeSpinsBgComponent>().InstancePerLifetimeScope();  
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot155JackpotTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot155LineBorderComponent>().InstancePerLifetimeScope(); //requirede to be the first slotevent plugin

            builder.RegisterType<Slot155NudgingComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot155JackpotComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot155NetAPIProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();

            // Registered only under the base type, so resolving the Slot155 type directly fails;
            // the same holds for every As<...>() registration here without AsSelf.
            builder.RegisterType<Slot155IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>().As<LineRendererComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<Slot137ReelEngineComponent>().As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            builder.RegisterType<Slot155GameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinsAutoSpinAnimationComponent>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137SoundComponent>().As<AlternativeFreeSpinsBgSoundComponent>().InstancePerLifetimeScope();
            // The list is empty; the second argument joins the rose, jackpot and transform icon
            // ids in that order into one array, built when the component is created.
            builder.Register(c => new MultiEngineStickyIconsDrawOrderComponent(new List<int>(),
                    Slot155Helper.RoseStickyIconsIds.Concat(Slot155Helper.JackpotStickyIconsIds).Concat(Slot155Helper.TransformIcons).ToArray()))
                .InstancePerLifetimeScope();
            // Resolving through the context returns the scope's shared cash and line-border
            // instances, so this component acts on the same objects as their other users.
            builder.Register(c => new Slot155StickyIconComponent(c.Resolve<Slot155IconsCashComponent>(), c.Resolve<Slot155LineBorderComponent>(), new[] { 0, 4 })).InstancePerLifetimeScope();
            builder.Register(c => new BaseLandingAnimationComponent<Slot155ScatterLandingAnimator>(TypeExtensions.GetArray(0), false, 1)).As<ILandingAnimator>().InstancePerLifetimeScope();

            // The string "default" is matched by type to the popup's string constructor parameter.
            builder
                .RegisterType<StartSlotPopupComponent>()
                .WithParameter(TypedParameter.From("default"))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot155RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot155ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot155FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            // The order of the fluent calls does not matter; the int 4 is matched by type to the
            // engine's constructor parameter.
            builder
                .RegisterType<MultiEngineDefaultReelEngineComponent>()
                .InstancePerLifetimeScope()
                .WithParameter(TypedParameter.From(4));
        }
    }
}
