/*
 * Adapts the shared respins popup so it shows the response's collapsing win amount; all other
 * popup behaviour is inherited.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;
using JetBrains.Annotations;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot252
{
    public class Slot252EventReSpinsPopupController : EventReSpinsPopupController
    {
        public Slot252EventReSpinsPopupController([NotNull] IEventAggregator eventAggregator,
            [NotNull] IResponseProvider<SpinResponse> responseProvider)
            : base(eventAggregator, responseProvider)
        {
        }

        /// <summary>
        /// Returns CollapsingWinAmount whenever the base controller asks for the popup's win value.
        /// </summary>
        protected override long GetWinAmount(SpinResponse response)
        {
            return response.CollapsingWinAmount;
        }
    }
}
