/*
 * Autofac module that assembles the game state machine for SpinResponse. It pulls in the generic
 * state machine module, exposes that machine to the game through two adapters, and adds six
 * IStateMachineBehavior registrations: respins, extra win, respin fixes, this slot's own behavior,
 * an external bonus game after extra win, and progress.
 */
using Autofac;
using TelmeRia.Shared.Slot.RespinsSlot.StateMachine;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.ExternalBonusGame;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.RespinsSlot.ExtraWin;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Slot.Slot.Slot278.Modules
{
    public class Slot278StateMachineModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            
            // All the behaviors share one service. When it is resolved as a collection, Autofac
            // returns them in registration order, so moving a registration can change the order
            // consumers see.
            builder.RegisterType<ReSpinGameStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ReSpinExtraWinStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            // This component fills the BaseGameLogicComponent role, while the respins adapter
            // below supplies IGameStateMachineAdapter.
            builder.RegisterType<GameStateMachineAdapterComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<RespinsGenericGameStateMachineAdapter<SpinResponse>>()
                .As<IGameStateMachineAdapter>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ReSpinsFixStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot278StateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ExternalBonusGameAfterExtraWinStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot278StateMachineProgressBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();

        }
    }
}
