/*
 * Adds re-spin handling to the footer. Start and Last raise SkipIdle at once, then wait on the
 * message's awaiter before switching to re-spin mode with a busy button. Recovery does the same
 * without waiting. End leaves re-spin mode, goes to idle spin and clears the flag. ReSpinInResult
 * only raises the flag, so the next reel stop keeps the button busy.
 */
using System.Threading.Tasks;
using TelmeRia.Core.EventArgs.ReSpins;
using TelmeRia.Shared.Slot.Events;
using Slots.Common;
using SlotEvents = TelmeRia.Shared.Slot.Events.SlotEvents;

namespace TelmeRia.Slot.Footer {
    public class FooterComponentWithReSpin: FooterComponent,
        IListener<Start>,
        IListener<Recovery>,
        IListener<Last>,
        IListener<End>,
        IListener<SlotEvents.ReSpinInResult>
    {
        /// <summary>
        /// Unlike the free-spin start, no cancellation check follows the await.
        /// </summary>
        public async void Handle(Start message) {
            SkipIdle = true;
            await message.Awaiter.Task;
            _footer.SetReSpinMode(true);
            _footer.ToBusySpin();
        }

        public void Handle(Recovery message) {
            SkipIdle = true;
            _footer.SetReSpinMode(true);
            _footer.ToBusySpin();
        }

        public async void Handle(Last message) {
            SkipIdle = true;
            await message.Awaiter.Task;
            _footer.SetReSpinMode(true);
            _footer.ToBusySpin();
        }

        public void Handle(End message) {
            _footer.SetReSpinMode(false);
            _footer.ToIdleSpin();
            SkipIdle = false;
        }

        public void Handle(SlotEvents.ReSpinInResult message) {
            SkipIdle = true;
        }
    }
}
