/*
 * Configures the Autofac container for machine 196 on top of the multi-engine registrations. It
 * loads the machine's custom config, supplies slot parameters, and wires the reel engines, bonus
 * start, animations, landing animators, jackpot, sound and footer components. A registration for a
 * base service replaces whatever the base module bound to it, because Autofac's last registration
 * wins by default. Every component is per lifetime scope, so collaborators resolved in one scope
 * share instances.
 */
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot142.Animations;
using TelmeRia.Slot.Slot.Slot142.LandingAnimators;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot196;
using TelmeRia.Slot.Slot.Slot196.Animations;
using TelmeRia.Slot.Slot.Slot196.FastCash;
using TelmeRia.Slot.Slot.Slot196.RandomWild;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot196;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot196BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Virtual so derived modules can reuse this setup under another id. The config lambda
        /// below reads it at resolve time, so an override is picked up.
        /// </summary>
        protected virtual int MachineId => 196;

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            // The config is loaded once per scope, keyed by MachineId. The jackpot registration
            // below resolves it from here.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot196Config>(MachineId))
                .InstancePerLifetimeScope();
            builder.Register(c =>
            {
                // Built through PostConstructionFactory rather than plain construction, and
                // exposed only as IGraphicsSlotParams.
                return PostConstructionFactory.Create(() => new Slot196SlotParams());
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();            
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();

            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // This is the engine resolved as ReelEngineComponentBase. The default engine
            // registered next is only available under its own concrete type.
            builder.Register(c => new MultiEngineReelEngineComponent(true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            builder.Register(c => new MultiEngineDefaultReelEngineComponent(0))
                .InstancePerLifetimeScope();
            builder.Register(c => new ProgressiveStateMachineStartBonusComponent(true))
                .As<StartBonusComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot196RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot142BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot142ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot142FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.Register(c => new LandedIconComponent(Slot196Constants.AnticipationIcons, "anim", new string[]{"anticipation"}))
                .InstancePerLifetimeScope();            
            // Both landing animators are registered as ILandingAnimator. Resolving a collection of
            // that service yields both in registration order, while a single resolve yields the
            // bonus one.
            builder.Register(c => new BaseLandingAnimationComponent<Slot142ScatterLandingAnimator>(TypeExtensions.GetArray(0),
                    false, new[] { 0 }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            builder.Register(c => new BaseLandingAnimationComponent<Slot142BonusLandingAnimator>(TypeExtensions.GetArray(0),
                    false, new[] { 1 }))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot196FastCashReelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot196RandomWildComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot196JackpotComponent>().InstancePerLifetimeScope();  
            // Registered after the type registration above, so Autofac resolves this one by
            // default, passing the progressive ids and the scoped Slot196Config explicitly.
            builder.Register(c => new Slot196JackpotComponent(
                Slot196Constants.JackpotProgressiveIds, c.Resolve<Slot196Config>()))
                .InstancePerLifetimeScope();  
            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_fs", "reels_spin"))
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot155JackpotTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
        }
    }
}
