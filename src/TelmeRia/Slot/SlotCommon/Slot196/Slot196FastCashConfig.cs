/*
 * Fast cash icon ids: 11 for the fast cash icon and 14 for its price icon.
 */
namespace TelmeRia.Slot.SlotCommon.Slot196
{
    public class Slot196FastCashConfig
    {
        public int FastCashIconId { get; set; } = 11;
        
        public int FastCashPriceIconId { get; set; } = 14;
    }
}
