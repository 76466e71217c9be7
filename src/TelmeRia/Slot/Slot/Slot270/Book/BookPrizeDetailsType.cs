/*
 * Book prize detail kinds, each carrying a Value attribute string; Undefined comes first, so it is
 * the default.
 */
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot270.Book
{
    public enum BookPrizeDetailsType
    {
        [Value("Undefined")] 
        Undefined,
        
        [Value("COINS_FROM_WEIGHT_TABLE")] 
        Coins,
        
        [Value("FREE_SPINS_WITH_PROGRESSIVE")]
        FreeSpins,
        
        [Value("ADDITIONAL_PICK")]
        PickAgain
    }
}
