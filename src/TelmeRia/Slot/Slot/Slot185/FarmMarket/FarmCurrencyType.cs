/*
 * Farm currencies, each tagged with a Value attribute string; Unknown is -1 and the others count
 * up from 0.
 */
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot185.FarmMarket
{
    public enum FarmCurrencyType
    {
        [Value("unknown")] Unknown = -1,
        [Value("eggplant")] Eggplant,
        [Value("corn")] Corn,
        [Value("tomato")] Tomato,
        [Value("drops")] Drop // drops of sprinkly
    }
}
