/*
 * Configures the Autofac container for machine 96 on top of the common game-state-machine module.
 * After the base registrations run, it binds this game's parameters, multiplier manager,
 * action-plan builder, icon model, footer, sound and popup components, mostly to the base service
 * types that other components request. Every binding is InstancePerLifetimeScope, so each lifetime
 * scope holds a single instance of each, shared by everything resolved in it. Autofac lets the
 * last registration for a service win by default, so doing the base first and this game second is
 * what lets these bindings replace the defaults.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot96;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Slot.NoWinLineTooltips;
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot96BuilderModule : CommonGameStateMachineBuilderModule
    {
        /// <summary>
        /// Supplied to MultiplierManager's constructor as its int argument.
        /// </summary>
        private const int MachineId = 96;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that the game-specific bindings below are registered later and take
            // precedence for any service the base also registers.
            base.Load(builder);

            builder.RegisterType<Slot96Params>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            // TypedParameter fills the int constructor parameter with 96. Because of both
            // As<GameFeatureManager> and AsSelf, a request for either type returns the same
            // instance within a scope.
            builder.RegisterType<MultiplierManager>()
                .WithParameter(TypedParameter.From(MachineId))
                .As<GameFeatureManager>()
                .AsSelf()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot96ActionPlanBuilderComponent>()
                .As<BaseActionPlanBuilderComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>()
                .As<AnticipatorsActivatorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot96IconModelComponent>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            // The lambda passes a fixed one-element name array, and Autofac calls it once per
            // scope.
            builder.Register((c) => new AlternativeFreeSpinsBgSoundComponent(new[] { "reels_spin_0" }))
                .InstancePerLifetimeScope();

            builder.RegisterType<CustomAnticipatorsReelSoundModelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<DefaultIconsDrawOrderComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<AdditionalFreeSpinsBgComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<NoWinLinesTooltipComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot96ExtraWinComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<MultiplierStateMachineComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<NoAdditionalPopupEventSenderComponent>()
                .As<PopupEventSenderComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FooterWithGameStateMachine<FooterWithoutLines>>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();

            // The literal true fixes the bool constructor argument instead of resolving it from
            // the container.
            builder.Register((c) => new RandomSlotSoundsComponent(true))
                .InstancePerLifetimeScope();

            builder.Register((c) => new StartSlotPopupComponent("default"))
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
        }
    }
}
