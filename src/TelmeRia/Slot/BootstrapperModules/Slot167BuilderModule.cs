/*
 * Registers with Autofac the components that make up slot game 167, on top of whatever the base
 * multi-engine module registers. Autofac calls Load once while the container is built. Many
 * registrations are exposed only as a shared base type or interface, so any code that asks for
 * that base type gets the game-specific class. Every registration uses InstancePerLifetimeScope,
 * so each lifetime scope gets one instance that all resolutions in that scope share.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.Slot.Slot167;
using TelmeRia.Slot.Slot.Slot167.Animation;
using TelmeRia.Slot.Slot.Slot167.BigMegaWin;
using TelmeRia.Slot.Slot.Slot167.BigVideo;
using TelmeRia.Slot.Slot.Slot167.Jackpot;
using TelmeRia.Slot.Slot.Slot167.Popups;
using TelmeRia.Slot.Slot.Slot167.SlotSwitch;
using TelmeRia.Slot.Slot.Slot167.StateMachine;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot167BuilderModule : MultiEngineComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations go in first. By default Autofac resolves a service to its last
            // registration, so the .As<> registrations below win over any the base module made for
            // the same service.
            base.Load(builder);
            // A lambda registration builds the object through the factory instead of Autofac's
            // constructor injection. It is exposed only as IGraphicsSlotParams, not as its
            // concrete type.
            builder.Register(c => PostConstructionFactory.Create<Slot167SlotParams>())
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();
            // TypedParameter.From(false) is matched by type, so it fills a bool constructor
            // parameter. Autofac resolves the remaining parameters from the container.
            builder.RegisterType<Slot167BigVideoActivatorComponent>()
                .WithParameter(TypedParameter.From(false))
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167AnimationProviderComponent>()
                .InstancePerLifetimeScope();
            // Because this is exposed only as BaseGameLogicComponent,
            // Slot167GameStateMachineComponent itself cannot be resolved directly.
            builder.RegisterType<Slot167GameStateMachineComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<IconModelComponentWithoutRecreation>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167IconEnumeratorComponent>()
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167ReelEngineComponent>()
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167ResponseProviderFactory>()
                .As<IProviderFactory>()
                .InstancePerLifetimeScope();
            // With As plus AsSelf, both IEngineHelper and Slot141EngineHelper resolve to the same
            // per-scope instance.
            builder.RegisterType<Slot141EngineHelper>()
                .As<IEngineHelper>()
                .AsSelf()
                .InstancePerLifetimeScope();
            // Built by lambda so a fixed array holding the single value 0 can be passed in. The
            // lambda runs once per lifetime scope.
            builder.Register(c => new MultiEngineStickyIconComponent(new []
                {
                    0
                }))
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167JackpotHelper>()
                .As<IMultiIconsJackpotHelper>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167JackpotComponent>()
                .InstancePerLifetimeScope();
            // The literal 20 is matched by type and fills an int constructor parameter.
            builder.RegisterType<DeinitializeIconsVideoComponent>()
                .WithParameter(TypedParameter.From(20))
                .InstancePerLifetimeScope();

            // Plain string arguments can't be resolved from the container, so components that need
            // them are built by lambda.
            builder.Register(c => new Slot167AlternativeFreeSpinsBgSoundComponent("reels_spin_0"))
                .InstancePerLifetimeScope();
            builder.Register(c => new Slot167CustomFreeSpinsBgComponent("reel_bg_0", "default", "fs"))
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167ScatterSlotSwitcherComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot167JackpotTooltipComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167FeatureSpinPopupComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167FloatingTextPopupComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167PopcornAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167PopupEventSenderComponent>()
                .As<PopupEventSenderComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167BigWinComponent>()
                .As<BigWinComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167MegaWinComponent>()
                .As<MegaWinComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167FooterComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            // The icon id array is the scatter ids followed by the values of the substitution map.
            // Concat keeps duplicates, and the array is built when the component is first resolved
            // in a scope, not when the module loads.
            builder.Register(c => new LandedIconComponent(
                    Slot167Constants.ScatterIconIds
                    .Concat(Slot167Constants.ScatterSubstitutionIcons.Values)
                    .ToArray(), "anim", new[] { "anticipation" }))
                .InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            // Both vectors are passed as fixed constructor arguments, (0, 28) first and
            // Vector2D.One second.
            builder.Register(c => new ScaleComponent(new Vector2D(0f, 28f), Vector2D.One))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot167RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167ScatterAnimationComponent>()
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot167FreeSpinAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();
        }
    }
}
