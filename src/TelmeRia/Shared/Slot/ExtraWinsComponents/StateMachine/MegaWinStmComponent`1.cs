/*
 * Plugs the mega win into the shared flow of ExtraWinStmComponent, in the same way as the big win.
 * The base gets the state name "MegaWin", the IsMegaWinEnabled switch and the mega win type test.
 * Here the only action is sending a MegaWin message that carries the awaiter.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events.ExtraWinEvents;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine
{
    /// <summary>
    /// Sends the mega win when the game state machine enters MegaWin.
    /// </summary>
    public class MegaWinStmComponent<TResponse> : ExtraWinStmComponent<TResponse> where TResponse : SpinResponse
    {
        public MegaWinStmComponent(IGameStateMachine<TResponse> stm) : base(stm)
        {
        }

        protected override string StateName => "MegaWin";

        protected override bool IsEnabled => MachineEnvironment.PluginFeatures.IsMegaWinEnabled;

        protected override bool IsWinType(ExtraWinType winType) => winType.IsMegaWin();

        protected override void SendMessage(Awaiter awaiter)
        {
            MachineEnvironment.EventAggregator.SendMessage(new MegaWin(awaiter));
        }
    }
}
