/*
 * Turns respin events into popup messages: a respin Start message triggers a Start popup message
 * and a finished icon transformation triggers a Last popup message, both sent through the event
 * aggregator.
 */
using TelmeRia.Core;
using TelmeRia.Core.EventArgs.ReSpins;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using ReelsEngine;
using Slots.Common;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;
using IState = TelmeRia.Core.BaseGame.GameStateMachine.States.IState<TelmeRia.Core.ReelNetAPI.SpinResponse>;

namespace TelmeRia.Slot.Slot.Slot199.Components
{
    internal class Slot199ReSpinPopupComponent : ListenerSlotComponent, IListener<IconsTransformationFinishedEvent>,
        IListener<RespinEvents.Start>
    {
        private void ShowReSpinEndPopup()
        {
            var completeAwaiter = new Awaiter();
            // The awaiter takes one reference before it is sent; nothing here waits on it, so the
            // handler returns at once.
            completeAwaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage(new Last(completeAwaiter, 0, 0));
        }

        private void ShowReSpinStartPopup()
        {
            var completeAwaiter = new Awaiter();
            completeAwaiter.AddRef();
            // The Start message is sent here, while the RespinEvents.Start message being handled
            // is still in progress.
            MachineEnvironment.EventAggregator.SendMessage(new Start(completeAwaiter, 0, 0));
        }

        public void Handle(IconsTransformationFinishedEvent message)
        {
            // The end popup follows the icon transformation rather than a respin end event.
            ShowReSpinEndPopup();
        }

        public void Handle(RespinEvents.Start message)
        {
            ShowReSpinStartPopup();
        }
    }
}
