/*
 * Plugs the big win into the shared flow of ExtraWinStmComponent. It gives the base the state name
 * "BigWin", the plugin feature switch that enables it and the test for a big win type. The only
 * thing this class does itself is send a BigWin message carrying the awaiter the base hands it.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events.ExtraWinEvents;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine
{
    /// <summary>
    /// Sends the big win when the game state machine enters BigWin.
    /// </summary>
    public class BigWinStmComponent<TResponse> : ExtraWinStmComponent<TResponse> where TResponse : SpinResponse
    {
        public BigWinStmComponent(IGameStateMachine<TResponse> stm) : base(stm)
        {
        }

        protected override string StateName => "BigWin";

        protected override bool IsEnabled => MachineEnvironment.PluginFeatures.IsBigWinEnabled;

        protected override bool IsWinType(ExtraWinType winType) => winType.IsBigWin();

        protected override void SendMessage(Awaiter awaiter)
        {
            MachineEnvironment.EventAggregator.SendMessage(new BigWin(awaiter));
        }
    }
}
