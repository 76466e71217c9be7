/*
 * Wires the dependency graph for one slot game. The base state-machine module loads first. Then
 * game-specific components are mapped onto shared base types or interfaces, so code that asks for
 * a BaseGameLogicComponent, FooterComponent or animation base type gets this game's variant.
 * Nearly every registration is per lifetime scope, so all consumers in a scope share one instance,
 * and a type exposed under two services resolves to that same instance under both. Several
 * components are built by lambdas so that fixed constructor arguments, such as the shared landing
 * icon id list, can be passed in.
 */
using Autofac;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot214.Switcher;
using TelmeRia.Slot.Slot.Slot235;
using TelmeRia.Slot.Slot.Slot235.Animations;
using TelmeRia.Slot.Slot.Slot235.Characters;
using TelmeRia.Slot.Slot.Slot240;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using TelmeRia.Slot.Slot.Slot188;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot235BuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that every registration below comes after the base module's. Under
            // Autofac's default, a later registration of the same service wins a single resolve,
            // so these take precedence over any the base made.
            base.Load(builder);

            builder.Register(c => new SeparatedResourceSlotParams
            {
                SceneVersion = ContentSystem.Scenes.SceneVersion.V3,
                FooterType = FooterType.Wide
            })
            .As<IGraphicsSlotParams>()
            .InstancePerLifetimeScope();

            builder.RegisterType<Slot235GameStateMachineComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FooterWithGameStateMachine<Slot235Footer>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            // Registered under its own type and as IMultipliersProvider. Within a scope both
            // resolve to one shared instance, so state set through one is seen through the other.
            builder.RegisterType<Slot235MultipliersComponent>().As<Slot235MultipliersComponent>()
                .As<IMultipliersProvider>().InstancePerLifetimeScope();

            builder.RegisterType<RightIconModelComponent>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            // There is no As call, so this is resolvable only as Slot214EventSender. The detector
            // is created inside the lambda once per scope, together with its sender.
            builder.Register(c => {
                return new Slot214EventSender(new MultiEngine.ActivityDetectors.ReSpins.ReSpinsActivityEngineDetector());
            }).InstancePerLifetimeScope();

            // With no lifetime call, Autofac's default applies: each resolve of
            // ReelEngineComponentBase builds a new instance, unlike the scoped registrations
            // around it.
            builder.Register(c => new Shared.Slot.EnvironmentComponents.ReelEngineComponent(true))
                .As<Shared.Slot.EnvironmentComponents.ReelEngineComponentBase>();
                
            builder.RegisterType<Slot235LandedIconsComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<Slot235MonsterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot235ReelCharactersComponent>().InstancePerLifetimeScope();
            // Exposed both as itself and as ISpinAnimationsHelper, and both share the one scoped
            // instance.
            builder.RegisterType<Slot235WildReelComponent>()
                .As<Slot235WildReelComponent>()
                .As<ISpinAnimationsHelper>()
                .InstancePerLifetimeScope();

            // Maps this game's spin, scatter and respin animation components onto the base types
            // the spin flow resolves. The big and mega win components below come from another
            // game's namespace.
            builder.RegisterType<Slot235RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot235ScatterAnimationComponent>()
                .As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot235RespinAnimationComponent>()
                .As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot240BigWinComponent>()
                .As<BigWinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot240MegaWinComponent>()
                .As<MegaWinComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot235StageBackgroundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot235StartSlotPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot235InfoPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot235SoundComponent>().InstancePerLifetimeScope();

            builder.Register(c => new Slot188WildReelComponent(2)).InstancePerLifetimeScope();
            // Receives the same landing icon id list as the landed icon component at the end, with
            // null as its second argument.
            builder.Register(c => new DefaultIconsDrawOrderComponent(Slot235Constants.LandingIconsIds, null)).InstancePerLifetimeScope();

            // The config is loaded through the config manager on the first resolve in a scope and
            // then reused. It is registered under its concrete type only.
            builder.Register(c => c.Resolve<ISlotConfigManager>()
            .LoadCustomConfig<Slot235Config>(235))
            .InstancePerLifetimeScope();

            // Gets the same id list as the draw-order component, plus an animation name and a
            // one-item array of extra animation names.
            builder.Register(c => new LandedIconComponent(Slot235Constants.LandingIconsIds, "anim", new[] { "anticipation" }))
            .InstancePerLifetimeScope();
        }
    }
}
