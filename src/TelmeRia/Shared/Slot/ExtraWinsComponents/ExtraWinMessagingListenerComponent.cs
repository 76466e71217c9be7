/*
 * A slot component that listens for ExtraWinMessagingEvent while it is subscribed and passes Big
 * Win and Mega Win results on as BigWin and MegaWin messages that share one awaiter.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events.ExtraWinEvents;
using TelmeRia.Slot.Components;
using Slots.Common;
using Slots.Common.Machines.Events;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents
{
    public class ExtraWinMessagingListenerComponent : SlotComponent, IListener<ExtraWinMessagingEvent>
    {
        #region Ctor

        public ExtraWinMessagingListenerComponent(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        #endregion

        /// <summary>
        /// The base subscription runs before the listener is added, and Unsubscribe removes the
        /// listener before calling the base, so the two steps undo each other in reverse order.
        /// </summary>
        public override void Subscribe()
        {
            base.Subscribe();
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            _eventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        public void Handle(ExtraWinMessagingEvent message)
        {
            // Win types that are neither Big nor Mega are ignored, so no awaiter is created for
            // them.
            if (!message.WinType.IsBigWinOrMegaWin())
                return;

            // One reference is added before sending, and when both checks pass the same awaiter
            // goes out in both messages.
            var awaiter = new Awaiter();
            awaiter.AddRef();

            if (message.WinType.IsBigWin())
                _eventAggregator.SendMessage(new BigWin(awaiter));

            if (message.WinType.IsMegaWin())
                _eventAggregator.SendMessage(new MegaWin(awaiter));
        }

        #region Privates

        private readonly IEventAggregator _eventAggregator;

        #endregion
    }
}
