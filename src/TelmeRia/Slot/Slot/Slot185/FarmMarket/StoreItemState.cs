/*
 * Store item states with explicit values, where the default value 0 is Unknown.
 */
namespace TelmeRia.Slot.Slot.Slot185.FarmMarket
{
    public enum StoreItemState
    {
        Unknown = 0,
        WasBought = 1,
        CanNotBuy = 2,
        CanBuy = 3
    }
}
