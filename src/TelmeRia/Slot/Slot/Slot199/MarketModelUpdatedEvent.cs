/*
 * Event carrying one MarketModel reference, assigned once in the constructor and read-only
 * afterwards.
 */
using TelmeRia.Slot.Slot.Slot199.Models;

namespace TelmeRia.Slot.Slot.Slot199
{
    public class MarketModelUpdatedEvent
    {
        public MarketModel MarketModel { get; }

        public MarketModelUpdatedEvent(MarketModel marketModel)
        {
            MarketModel = marketModel;
        }
    }
}
