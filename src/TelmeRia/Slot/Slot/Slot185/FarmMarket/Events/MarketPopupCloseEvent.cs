/*
 * Event message with one read-only flag, CanHarvest, set in the constructor.
 */
namespace TelmeRia.Slot.Slot.Slot185.FarmMarket.Events
{
    public class MarketPopupCloseEvent
    {
        public bool CanHarvest { get; }

        public MarketPopupCloseEvent(bool canHarvest)
        {
            CanHarvest = canHarvest;
        }
    }
}
