/*
 * Registers machine 151's services in an Autofac container on top of the base game-state-machine
 * module. Load runs the base registrations first, then adds this machine's params, config,
 * animation, free-spin, jackpot, landing, footer and layout components. Many are mapped onto
 * shared base types, so code that resolves the base type gets the 151 variant. Every registration
 * is per lifetime scope, so resolves within one scope share one instance. Several factory
 * registrations read icon lists from IGraphicsSlotParams, which here resolves to Slot151Params.
 */
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Actions.NoWinLines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.FeatureBlast;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot151.Animations;
using TelmeRia.Slot.Slot.Slot151.FreeSpins;
using TelmeRia.Slot.Slot.Slot151.Jackpot;
using TelmeRia.Slot.Slot.Slot151.Config;
using Slots.Common.Utils;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot151BuilderModule : DynamicGameStateMachineBuilderModule 
    {
        /// <summary>
        /// Passed to the config manager to choose which custom config to load, and used only by the
        /// Slot151Config registration.
        /// </summary>
        private const int MachineId = 151;

        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations go first because Autofac hands out the last registration of a
            // service, so any service registered both there and here resolves to the entry below.
            base.Load(builder);
            
            builder.RegisterType<Slot151Params>()
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();
            
            // The config is loaded on the first resolve within a scope, and that result is reused
            // for the rest of the scope.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot151Config>(MachineId))
                .InstancePerLifetimeScope();
            
            // Registered only under the base type, so consumers asking for
            // RegularSpinAnimationComponent get the 151 subclass, while resolving the subclass by
            // its own type fails.
            builder.RegisterType<Slot151RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();  
            
            builder.RegisterType<Slot151ScatterAnimationComponent>()
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<NoWinLinesBonusAnimationComponent>()
                .As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();  
            
            builder.RegisterType<NoWinLinesFreeSpinAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<FooterWithTotalWinComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot151FreeSpinsSelectorComponent>()
                .InstancePerLifetimeScope();
            
            // The lambda runs at activation and resolves IGraphicsSlotParams then, so its order
            // against the Slot151Params registration does not matter. The component gets only the
            // IconIndex of each wild icon.
            builder.Register(c => new Slot151FreeSpinMultiplierComponent(c.Resolve<IGraphicsSlotParams>().WildIcons.ToConvertedList(i => i.IconIndex)))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot151JackpotComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot151JackpotHelper>()
                .As<IBaseJackpotHelper>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot151FreeSpinsBackgroundComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot151TooltipComponent>()
                .InstancePerLifetimeScope();
            
            builder.Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_fs", "reels_spin"))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<RightIconModelComponent>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();
            
            // Supplies true to the bool constructor parameter, while the container still resolves
            // the remaining parameters.
            builder.RegisterType<ReelEngineComponent>()
                .InstancePerLifetimeScope()
                .WithParameter(TypedParameter.From(true));
            
            // The scatter icon indexes are copied into an array at activation, and the component
            // is exposed only as ILandingAnimator.
            builder.Register(c => new BaseSingleLandingAnimationComponent<ConditionalLandingAnimator>(
                    false,
                    c.Resolve<IGraphicsSlotParams>().ScatterIcons.Select(i => i.IconIndex).ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            builder.Register(c => new LandedIconComponent(
                    c.Resolve<IGraphicsSlotParams>().ScatterIcons.ToConvertedList(i => i.IconIndex), 
                    "anim",
                    new[] { "anticipation" }))
                .InstancePerLifetimeScope();
            
            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<FeatureBlastPanelComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
        }
    }
}
