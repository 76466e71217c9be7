using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.Slot.SlotEventSenders
{
    /// <summary>
    /// Sends the free-spin start and end popups. The state machine waits in the scatter state and
    /// in the end-of-free-spins state; each handler resumes it once its popup is closed, or at once
    /// when there is no popup to show.
    /// </summary>
    public class PopupEventSenderComponent : ListenerSlotComponent<SpinResult, IGameStateMachine<SpinResponse>>
    {
        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.Scatter.ParamedEntered += ScatterOnParamedEntered;
            GameStateMachine.EndOfFreeSpins.ParamedEntered += OnEndFreeSpinPopup;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.Scatter.ParamedEntered -= ScatterOnParamedEntered;
                GameStateMachine.EndOfFreeSpins.ParamedEntered -= OnEndFreeSpinPopup;
            }
            base.Unsubscribe();
        }

        protected virtual void ScatterOnParamedEntered(SpinResponse current, SpinResponse previous)
        {
            if (IsStartFreeSpins(current, previous))
                OnStartFreeSpinPopup(current, previous);
            else
                GameStateMachine.Resume();
        }

        /// <summary>
        /// The scatter starts free spins, or adds to them, when the total grows.
        /// </summary>
        protected virtual bool IsStartFreeSpins(SpinResponse current, SpinResponse previous)
        {
            return current.TotalFreeSpins > previous.TotalFreeSpins;
        }

        /// <summary>
        /// The free spins this response adds: the growth of the total.
        /// </summary>
        protected virtual int CalculateFreeSpinsQuantity(SpinResponse current, SpinResponse previous)
        {
            return current.TotalFreeSpins - (previous?.TotalFreeSpins ?? 0);
        }

        protected virtual async void OnStartFreeSpinPopup(SpinResponse current, SpinResponse previous)
        {
            var awaiter = new Awaiter();
            awaiter.AddRef();
            SendFreeSpinsStartEvent(awaiter, previous?.CurrentFreeSpins ?? 0, current.TotalFreeSpins,
                CalculateFreeSpinsQuantity(current, previous), current.freeSpinModeId);
            await awaiter.Task;
            ProcessAfterStartFreeSpinPopupClosed();
        }

        protected virtual void SendFreeSpinsStartEvent(Awaiter awaiter, int currentFreeSpins, int totalFreeSpins,
            int freeSpinsAmount, int freeSpinModeId)
        {
            MachineEnvironment.EventAggregator.SendMessage(new Start(awaiter, currentFreeSpins, totalFreeSpins,
                freeSpinsAmount, freeSpinModeId));
        }

        protected virtual void ProcessAfterStartFreeSpinPopupClosed()
        {
            GameStateMachine.Resume();
        }

        /// <summary>
        /// The end popup shows what the free spins won.
        /// </summary>
        protected virtual async void OnEndFreeSpinPopup(SpinResponse current, SpinResponse previous)
        {
            var awaiter = new Awaiter();
            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage(new End(awaiter, current.FreeSpinsAmount,
                current.TotalFreeSpins, current.freeSpinModeId));
            await awaiter.Task;
            GameStateMachine.Resume();
        }
    }
}
