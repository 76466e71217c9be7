/*
 * Configures the dependency container for sub-game 285 by reusing the Slot205 builder and layering
 * extra services on top. The inherited registrations run first, then this module adds environment,
 * extra-win popup and generic state-machine modules. It also adds Slot285-specific nudging
 * animation, sticky icon and scatter types and a free-spins re-trigger condition registrar, each
 * shared once per lifetime scope.
 */
using Autofac;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Conditions;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot205.Nudging.Animation;
using TelmeRia.Slot.Slot.Slot285.Nudging.Animation;
using TelmeRia.Slot.Slot.Slot285.Sticky;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot285BuilderModule : Slot205BuilderModule
    {
        protected override int SubGameId
        {
            get { return 285; }
        }
        
        /// <summary>
        /// Autofac calls this while the container is being built, before anything here is resolved.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so the Slot205 registrations exist; Autofac resolves the last
            // registration of a service by default, so services registered below for the same
            // interface take precedence.
            base.Load(builder);
            builder.RegisterModule<SlotEnvironmentModule>();
            builder.RegisterModule<StateMachineExtraWinPopupModule>();
            // The state machine is closed over SpinResponse, so its state data comes from spin
            // responses.
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();
            // The transition behavior is exposed only as IStateMachineBehavior, so consumers reach
            // it through that interface.
            builder.RegisterType<ExtraWinStateTransitionBehavior<SpinResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.RegisterType<NewGameStateMachineAdapterComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot285NudgingAnimationController>().As<INudgingAnimationController>().InstancePerLifetimeScope();
            // These are registered as their concrete types, so consumers must depend on the
            // classes themselves.
            builder.RegisterType<Slot285AnimationConfig>().InstancePerLifetimeScope();
            builder.RegisterType<Slot285StickyIconComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot285StickyIconsController>().InstancePerLifetimeScope();
            builder.RegisterType<Slot285StickyIconsControl>().InstancePerLifetimeScope();
            builder.RegisterType<Slot285ScatterConfig>().InstancePerLifetimeScope();
            // Exposed as IConditionRegistrar, so it is reached only through that interface.
            builder.RegisterType<FreeSpinsReTriggerConditionRegistrar>().As<IConditionRegistrar>().InstancePerLifetimeScope();
        }
    }
}
