using Monosyne.Events;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.SkipEvents;
using TelmeRia.Slot.Events.ReelsEvents;

namespace TelmeRia.Shared.Slot.SlotEventSenders
{
    /// <summary>
    /// Tells the footer what the game state machine does: the reels speed up when a spin is
    /// requested, slow down when the answer comes and stop when the Stop state is left; the win is
    /// sent when the Stop state is entered; the free spins counter is sent when free spins begin or
    /// are recovered and after each free spin. Machines change one group by overriding its
    /// Subscribe and UnSubscribe pair.
    /// </summary>
    public class FooterEventSenderComponent : SlotComponent
    {
        public override void Subscribe()
        {
            base.Subscribe();
            SubscribeReels();
            SubscribeWinAmount();
            SubscribeFreeSpins();
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                UnSubscribeReels();
                UnSubscribeWinAmount();
                UnSubscribeFreeSpins();
            }

            base.Unsubscribe();
        }

        protected virtual void SubscribeReels()
        {
            GameStateMachine.IdleToMakeRequest.Triggered += SendAccelerateMessage;
            GameStateMachine.FreeSpinToMakeRequest.Triggered += SendAccelerateMessage;
            GameStateMachine.Stop.Entering += SendDecelerateMessage;
            GameStateMachine.Stop.Exited += SendStopMessage;
        }

        protected virtual void UnSubscribeReels()
        {
            GameStateMachine.IdleToMakeRequest.Triggered -= SendAccelerateMessage;
            GameStateMachine.FreeSpinToMakeRequest.Triggered -= SendAccelerateMessage;
            GameStateMachine.Stop.Entering -= SendDecelerateMessage;
            GameStateMachine.Stop.Exited -= SendStopMessage;
        }

        protected virtual void SubscribeWinAmount()
        {
            GameStateMachine.Stop.ParamedEntered += SendWinMessage;
        }

        protected virtual void UnSubscribeWinAmount()
        {
            GameStateMachine.Stop.ParamedEntered -= SendWinMessage;
        }

        protected virtual void SubscribeFreeSpins()
        {
            GameStateMachine.FreeSpinRecovery.ParamedEntering += OnFreeSpinRecovery;
            GameStateMachine.BeginFreeSpins.ParamedExited += SendUpdateFreeSpinsCount;
            GameStateMachine.FreeSpin.ParamedExited += SendUpdateFreeSpinsCount;
        }

        protected virtual void UnSubscribeFreeSpins()
        {
            GameStateMachine.FreeSpinRecovery.ParamedEntering -= OnFreeSpinRecovery;
            GameStateMachine.BeginFreeSpins.ParamedExited -= SendUpdateFreeSpinsCount;
            GameStateMachine.FreeSpin.ParamedExited -= SendUpdateFreeSpinsCount;
        }

        protected void SendAccelerateMessage(Event e)
        {
            MachineEnvironment.EventAggregator.SendMessage(new Accelerate());
        }

        protected virtual void SendDecelerateMessage()
        {
            MachineEnvironment.EventAggregator.SendMessage(new Decelerate());
        }

        protected void SendStopMessage()
        {
            MachineEnvironment.EventAggregator.SendMessage(new Stop());
        }

        /// <summary>
        /// The footer leaves skip mode: nothing it shows can be skipped any more.
        /// </summary>
        protected void SendDisableFooterMessage()
        {
            MachineEnvironment.EventAggregator.SendMessage(new Disabled());
        }

        protected virtual void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win(current.WinAmount, current.FreeSpinsAmount));
        }

        /// <summary>
        /// A game reopened in free spins: the footer takes the free spins mode and the total won
        /// so far, then the counter.
        /// </summary>
        protected virtual void OnFreeSpinRecovery(SpinResponse current, SpinResponse previous)
        {
            MachineEnvironment.EventAggregator.SendMessage(new Recovery(current.CurrentFreeSpins, current.TotalFreeSpins,
                current.FreeSpinsAmount, current.freeSpinModeId, current.IncreasingFreeSpinMultiplier));
            SendUpdateFreeSpinsCount(current, previous);
        }

        protected void SendUpdateFreeSpinsCount(SpinResponse current, SpinResponse previous)
        {
            MachineEnvironment.EventAggregator.SendMessage(new UpdateCount(current.CurrentFreeSpins, current.TotalFreeSpins,
                current.IncreasingFreeSpinMultiplier));
        }
    }
}
