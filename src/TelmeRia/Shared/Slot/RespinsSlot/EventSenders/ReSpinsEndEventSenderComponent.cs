using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Shared.Slot.RespinsSlot.EventSenders
{
    /// <summary>
    /// Tells the slot that respins end (RespinEvents.End with their win) when the slot's generic game state
    /// machine enters EndOfRespins.
    /// </summary>
    public class ReSpinsEndEventSenderComponent : ReSpinsEventSenderComponent<RespinEvents.End>
    {
        public ReSpinsEndEventSenderComponent(IGameStateMachine<SpinResponse> stateMachine) : base(stateMachine)
        {
        }

        protected override ResponseState<SpinResponse> GetState() => StateMachine.GetEndOfReSpins();

        protected override RespinEvents.End CreateMessage(SpinResponse current) => new RespinEvents.End { WinAmount = current.WinAmount };
    }
}
