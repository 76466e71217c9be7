using Autofac;
using Slots.Common.StagesBase;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;

namespace TelmeRia.Shared.ExternalBonusGame
{
    /// <summary>
    /// The machines whose bonus is an external bonus game and that take out StartBonusComponent: the
    /// game state machine's Bonus and BonusRecovery states play it as a common bonus
    /// (ExternalBonusGameToCommonBonusAdapter).
    /// </summary>
    public class ExternalBonusGameToCommonBonusAdapterModule<TResponse> : Module where TResponse : SpinResponse
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ExternalBonusGameToCommonBonusAdapter<TResponse>>();
            RegisterState(builder, nameof(StateMachineStates.Bonus), false);
            RegisterState(builder, nameof(StateMachineStates.BonusRecovery), true);
        }

        private static void RegisterState(ContainerBuilder builder, string stateName, bool isRestored)
        {
            builder.Register(c => new WorkerStateMachineController(
                    c.Resolve<ExternalBonusGameToCommonBonusAdapter<TResponse>>(TypedParameter.From(isRestored)),
                    c.Resolve<IStageHolder>(),
                    stateName))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
        }
    }
}
