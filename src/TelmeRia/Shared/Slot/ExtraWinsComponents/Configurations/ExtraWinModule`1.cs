using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents.Configurations
{
    /// <summary>
    /// The extra wins of a machine on the generic game state machine: the BigWin, MegaWin and
    /// SuperWin states, each of which plays, when entered, the extra win popups of the win type
    /// of the response the state machine holds.
    /// </summary>
    public class ExtraWinModule<TResponse> : Module where TResponse : SpinResponse
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterModule<ExtraWinStateBehaviorModule<TResponse>>();
            builder.RegisterGeneric(typeof(ShowExtraWinPopupController<>));
            builder.RegisterType<ExtraWinController>().As<IExtraWinController>().InstancePerLifetimeScope();
            builder.RegisterType<ResponseExtraWinDataProvider<TResponse>>().As<IExtraWinDataProvider>().InstancePerLifetimeScope();

            foreach (var state in new[] { "BigWin", "MegaWin", "SuperWin" })
                builder.RegisterType<ExtraWinStateController>()
                    .As<IStateMachineStateController>()
                    .WithParameter(TypedParameter.From(state))
                    .InstancePerLifetimeScope();
        }
    }
}
