
/*
 * Store item info for a farm bed: prize, progress (shown as progress/100), currency type and
 * progress state, with defaults Unknown and NoProgress.
 */
namespace TelmeRia.Slot.Slot.Slot185.FarmMarket.Farm
{
    public class Slot185FarmPageItemInfo : SlotStoreItemInfo
    {
        public int PrizeValue;
        public int Progress;
        public FarmCurrencyType Type = FarmCurrencyType.Unknown;
        public FarmPageItemProgress ProgressState = FarmPageItemProgress.NoProgress;
    }
}
