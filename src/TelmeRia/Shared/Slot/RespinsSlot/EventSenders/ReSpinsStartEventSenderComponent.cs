using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Shared.Slot.RespinsSlot.EventSenders
{
    /// <summary>
    /// Tells the slot that respins begin (RespinEvents.Start with the win carried into them) when the
    /// slot's generic game state machine enters BeginRespins.
    /// </summary>
    public class ReSpinsStartEventSenderComponent : ReSpinsEventSenderComponent<RespinEvents.Start>
    {
        public ReSpinsStartEventSenderComponent(IGameStateMachine<SpinResponse> stateMachine) : base(stateMachine)
        {
        }

        protected override ResponseState<SpinResponse> GetState() => StateMachine.GetBeginReSpins();

        protected override RespinEvents.Start CreateMessage(SpinResponse current) => new RespinEvents.Start { WinAmount = current.WinAmount };
    }
}
