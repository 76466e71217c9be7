using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Shared.Slot.RespinsSlot.EventSenders
{
    /// <summary>
    /// A game reopened in respins: tells the slot that respins run (RespinEvents.Start with the win so far)
    /// when the slot's generic game state machine enters RespinsRecovery.
    /// </summary>
    public class ReSpinsRecoveryEventSenderComponent : ReSpinsEventSenderComponent<RespinEvents.Start>
    {
        public ReSpinsRecoveryEventSenderComponent(IGameStateMachine<SpinResponse> stateMachine) : base(stateMachine)
        {
        }

        protected override ResponseState<SpinResponse> GetState() => StateMachine.GetReSpinsRecovery();

        protected override RespinEvents.Start CreateMessage(SpinResponse current) => new RespinEvents.Start { WinAmount = current.WinAmount };
    }
}
