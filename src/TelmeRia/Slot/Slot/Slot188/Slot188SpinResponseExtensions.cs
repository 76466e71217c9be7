using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine.Features;

namespace TelmeRia.Slot.Slot.Slot188
{
    /// <summary>
    /// The bingo tickets of a slot 188 spin.
    /// </summary>
    public static class Slot188SpinResponseExtensions
    {
        public const string BingoTicketsTriggerType = "BINGO_TICKETS_FEATURE";

        /// <summary>
        /// Every ticket the spin reports (its cells, state and events); empty without the feature.
        /// </summary>
        public static IList<BingoTicket> GetBingoTickets(this SpinResponse response)
        {
            return response.GetFeatureValues<BingoTicket>(BingoTicketsTriggerType);
        }
    }
}
