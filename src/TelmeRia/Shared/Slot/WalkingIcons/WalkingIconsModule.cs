using Autofac;
using Slots.Common.StagesBase;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Shared.Slot.WorkersInfra.StateMachine;

namespace TelmeRia.Shared.Slot.WalkingIcons
{
    /// <summary>
    /// The walking icons' place in the game state machine: the MoveWalkingIcons state and the move of
    /// the machine's IWalkingIconsController when it is entered. The machine registers its icons
    /// controller, data providers and the "IsWalkingIcons" condition.
    /// </summary>
    public class WalkingIconsModule<TResponse> : Module where TResponse : SpinResponse
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<WalkingIconsStateMachineBehavior<TResponse>>().As<IStateMachineBehavior>().InstancePerLifetimeScope();
            builder.Register(c => new WorkerStateMachineController(
                    new MoveWalkingIconsWorker(c.Resolve<IWalkingIconsController>()),
                    c.Resolve<IStageHolder>(),
                    GameStateMachineStates.MoveWalkingIcons))
                .As<IStateMachineStateController>()
                .InstancePerLifetimeScope();
        }
    }
}
