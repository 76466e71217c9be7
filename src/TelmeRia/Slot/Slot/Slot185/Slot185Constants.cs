/*
 * Holds fixed values for Slot185: the line count, the page ids for the farm and market pages,
 * three jackpot progressive ids (0, 1 and 2), the three farm-page currencies in listed order, and
 * two string keys.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot185.FarmMarket;

namespace TelmeRia.Slot.Slot.Slot185
{
    public class Slot185Constants
    {
        public const int LinesCount = 50;

        public const int FarmPageId = 0;
        public const int MarketPageId = 1;
        
        public const int MarketBonusItemsInARow = 3;

        public static readonly IList<int> JackpotProgressiveIds = new[]
        {
            0,
            1,
            2
        };
        
        public static readonly List<FarmCurrencyType> FarmPageCurrency = new List<FarmCurrencyType>
        {
            FarmCurrencyType.Eggplant, FarmCurrencyType.Corn, FarmCurrencyType.Tomato
        };

        public const string Up2 = "up2";
        public const string Up3 = "up3";
    }
}
