/*
 * Publishes free-spin counter updates for the Slot256 footer. Entering free spins, either after
 * ScatterToFreeSpin or through recovery, attaches a handler to MakeRequest exits so that every
 * spin sends a new count. Entering EndOfFreeSpins, or unsubscribing, detaches that handler. The
 * _isSubscribed flag keeps the handler from being attached twice or removed when it is not
 * attached.
 */
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot256
{
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class Slot256FooterEventSenderComponent : FooterEventSenderComponent
    {
        private readonly IEventPublisher _publisher;
        private bool _isSubscribed;

        public Slot256FooterEventSenderComponent(IEventPublisher publisher)
        {
            _publisher = publisher;
        }

        protected override void SubscribeFreeSpins()
        {
            GameStateMachine.FreeSpinRecovery.ParamedEntering += OnFreeSpinRecovery;
            GameStateMachine.BeginFreeSpins.ParamedExited += SendUpdateFreeSpinsCount;
            GameStateMachine.ScatterToFreeSpin.Finished += OnFreeSpinsEntered;
            GameStateMachine.EndOfFreeSpins.Entered += OnFreeSpinsEndEntered;
        }

        protected override void UnSubscribeFreeSpins()
        {
            GameStateMachine.FreeSpinRecovery.ParamedEntering -= OnFreeSpinRecovery;
            GameStateMachine.BeginFreeSpins.ParamedExited -= SendUpdateFreeSpinsCount;
            GameStateMachine.ScatterToFreeSpin.Finished -= OnFreeSpinsEntered;
            GameStateMachine.EndOfFreeSpins.Entered -= OnFreeSpinsEndEntered;

            // Also detaches the per-spin handler, which otherwise stays attached until
            // EndOfFreeSpins is entered.
            SubscribeOnMakeRequest(false);
        }

        /// <summary>
        /// OnFreeSpinsEntered is hooked only to ScatterToFreeSpin.Finished, so recovery has to
        /// attach the per-spin handler here before the base handling runs.
        /// </summary>
        protected override void OnFreeSpinRecovery(SpinResponse current, SpinResponse previous)
        {
            SubscribeOnMakeRequest(true);
            base.OnFreeSpinRecovery(current, previous);
        }

        private void OnFreeSpinsEntered()
        {
            SubscribeOnMakeRequest(true);
            // Sends the count straight away from MakeRequest's stored responses, so the footer is
            // updated as soon as free spins start.
            SendUpdateFreeSpinsCount(GameStateMachine.MakeRequest.CurrentResponse, GameStateMachine.MakeRequest.PreviousResponse);
        }

        private void OnFreeSpinsEndEntered()
        {
            SubscribeOnMakeRequest(false);
        }

        private void SubscribeOnMakeRequest(bool value)
        {
            // Calls that repeat the current state do nothing, so entry and recovery can both pass
            // true and the handler is still attached once.
            if (_isSubscribed == value)
            {
                return;
            }

            if (value)
            {
                GameStateMachine.MakeRequest.ParamedExited += OnMakeRequestExited;
            }
            else
            {
                GameStateMachine.MakeRequest.ParamedExited -= OnMakeRequestExited;
            }

            _isSubscribed = value;
        }

        /// <summary>
        /// For a scatter spin it publishes one less than the previous response's remaining count,
        /// against the previous total, with 0 as the third argument. For example, 5 remaining out
        /// of 10 produces UpdateCount(4, 10, 0).
        /// </summary>
        private void OnMakeRequestExited(SpinResponse current, SpinResponse previous)
        {
            // This is done to fix number at last spin so number of remaining spins will be updated and fixed
            if (!current.IsScatter)
            {
                SendUpdateFreeSpinsCount(current, previous);
                return;
            }

            _publisher.SendMessage(
                new UpdateCount(previous.FreeSpins.Count - 1, previous.TotalFreeSpins, 0), null);
        }
    }
}
