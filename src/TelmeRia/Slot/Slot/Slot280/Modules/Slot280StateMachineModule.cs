/*
 * Autofac module that registers the generic game state machine for SpinResponse and two adapters.
 * It also registers five state machine behaviors, re-spin, re-spin extra win, re-spin fix, Slot280
 * and good fortune, all under IStateMachineBehavior. Every registration here is one instance per
 * lifetime scope.
 */
using Autofac;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Shared.Slot.RespinsSlot.ExtraWin;
using TelmeRia.Shared.Slot.RespinsSlot.StateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot280.GoodFortune;
using TelmeRia.Slot.Slot.Slot280.StateMachine;

namespace TelmeRia.Slot.Slot.Slot280.Modules
{
    public class Slot280StateMachineModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            // Several types share the IStateMachineBehavior service, so resolving
            // IEnumerable<IStateMachineBehavior> returns all of them in registration order, while
            // a single resolve returns the one registered last.
            builder.RegisterType<ReSpinGameStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();
            builder.RegisterType<ReSpinExtraWinStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();
            builder.RegisterType<GameStateMachineAdapterComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<RespinsGenericGameStateMachineAdapter<SpinResponse>>()
                .As<IGameStateMachineAdapter>()
                .InstancePerLifetimeScope();
            builder.RegisterType<ReSpinsFixStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot280StateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot280GoodFortuneStateMachineBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();
        }
    }
}
