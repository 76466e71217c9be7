/*
 * Sends the footer's win-amount and reel-acceleration messages in step with this slot's state
 * machine. A win message goes out on entering the BigWin and MegaWin response states and Scatter.
 * It also goes out on leaving FreeSpin, RegularSpin and Explosion. The accelerate message goes out
 * when the Idle to DeleteWilds transition fires. Each UnSubscribe method removes exactly the
 * handlers its Subscribe counterpart adds, looking the same states and transition up again by
 * name.
 */
using GameStateMachine = TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Monosyne.Events;

namespace TelmeRia.Slot.Slot.Slot260.FooterEventSender
{
    internal class Slot260FooterEventSenderComponent : FooterEventSenderComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stm;

        public Slot260FooterEventSenderComponent(IGameStateMachine<SpinResponse> stm)
        {
            _stm = stm;
        }

        protected override void SubscribeWinAmount()
        {
            _stm.GetResponseState("BigWin").ParamedEntering += SendWinMessage;
            _stm.GetResponseState("MegaWin").ParamedEntering += SendWinMessage;
            // Scatter, FreeSpin and RegularSpin are reached through the GameStateMachine alias
            // rather than looked up by name on _stm.
            GameStateMachine.Scatter.ParamedEntered += SendWinMessage;
            GameStateMachine.FreeSpin.ParamedExited += SendWinMessage;
            GameStateMachine.RegularSpin.ParamedExited += SendWinMessage;
            _stm.GetResponseState("Explosion").ParamedExited += SendWinMessage;
        }

        protected override void UnSubscribeWinAmount()
        {
            _stm.GetResponseState("BigWin").ParamedEntering -= SendWinMessage;
            _stm.GetResponseState("MegaWin").ParamedEntering -= SendWinMessage;
            GameStateMachine.Scatter.ParamedEntered -= SendWinMessage;
            GameStateMachine.FreeSpin.ParamedExited -= SendWinMessage;
            GameStateMachine.RegularSpin.ParamedExited -= SendWinMessage;
            _stm.GetResponseState("Explosion").ParamedExited -= SendWinMessage;
        }

        protected override void SubscribeReels()
        {
            base.SubscribeReels();
            // The base reel handlers are added first here and removed last in UnSubscribeReels, so
            // the two methods mirror each other.
            _stm.GetTransition<Slot260IdelToDeleteWilds<SpinResponse>>("Idle", "DeleteWilds").Triggered += SendAccelerateMessage;
        }

        protected override void UnSubscribeReels()
        {
            _stm.GetTransition<Slot260IdelToDeleteWilds<SpinResponse>>("Idle", "DeleteWilds").Triggered -= SendAccelerateMessage;
            base.UnSubscribeReels();
        }
    }
}
