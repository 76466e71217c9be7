/*
 * Configures the Autofac container for machine 188, on top of the dynamic game-state-machine base
 * module. Load runs the base registrations first. It then adds the slot params, a config loaded by
 * machine id, and replacement components bound to common base types such as FooterComponent,
 * BaseGameLogicComponent and the big and mega win components. Every registration is per lifetime
 * scope, so each service is built once per scope and shared, and lambda registrations run only on
 * first resolve.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot135;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Slot.Slot.Slot171.BreakingTiles;
using TelmeRia.Slot.Slot.Slot177.BigMegaWin;
using TelmeRia.Slot.Slot.Slot188;
using TelmeRia.Slot.Slot.Slot188.Bingo;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.SlotCommon.Slot125.Config;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot188BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Passed to LoadCustomConfig from inside the lambda, so it is read when the config is
        /// first resolved in a scope, not when the module registers it.
        /// </summary>
        private int MachineId = 188;

        protected override void Load(ContainerBuilder builder)
        {
            // The base registrations must come first, because Autofac makes the last registration
            // of a service its default. The bindings below then override any the base module made
            // for the same service types.
            base.Load(builder);

            builder.RegisterType<Slot188SlotParams>().AsSelf().As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            // The config is loaded lazily once per scope and exposed both as Slot188Config and as
            // IJackpotConfig. Both resolve to one shared instance in that scope.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot188Config>(MachineId))
                .AsSelf().As<IJackpotConfig>().InstancePerLifetimeScope();

            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RightIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // The game logic is a generic state machine closed over SpinResponse. Anything
            // resolving BaseGameLogicComponent in the scope gets this one instance.
            builder.RegisterType<CustomGameStateMachineComponent<Slot135GameStateMachine<SpinResponse>>>()
                .As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot177BigWinComponent>().As<BigWinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot177MegaWinComponent>().As<MegaWinComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot188DynamicIconComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot188BingoComponent>()
                .InstancePerLifetimeScope();

            // register common components
            builder.RegisterType<Slot144ScatterAnimationComponent>().As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot188RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();

            builder.Register(c =>
                {
                    // Icons 1 and 13 listed here each get their own landing animator below: 13
                    // through the bingo animator and 1 through the conditional one.
                    return new LandedIconComponent(new List<int> {1, 13}, "anim", new[] {"anticipation"});
                }).InstancePerLifetimeScope();

            // Both of these lambdas register an ILandingAnimator. A single ILandingAnimator
            // resolve returns the later one (icon 1), while resolving
            // IEnumerable<ILandingAnimator> yields both in registration order.
            builder.Register(c =>
            {
                return new BaseSingleLandingAnimationComponent<Slot188BingoLandingAnimator>(
                    false, new[] {13});
            }).As<ILandingAnimator>().InstancePerLifetimeScope();

            builder.Register(c =>
            {
                return new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(false, new[] {1});
            }).As<ILandingAnimator>().InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot171TooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();

            // jackpots
            builder.Register(c =>
                {
                    // Resolves the per-scope config registered above, so the jackpot component and
                    // IJackpotConfig consumers share one object.
                    var slot125Config = c.Resolve<Slot188Config>();
                    return new Slot188JackpotComponent(Slot188Constants.JackpotsIds, slot125Config);
                })
                .InstancePerLifetimeScope();

            // register custom (non-common) components

            builder.Register(c => { return new Slot188WildReelComponent(2); })
                .InstancePerLifetimeScope();

            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();

            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new[] {"reels_spin_0"}))
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
        }
    }
}
