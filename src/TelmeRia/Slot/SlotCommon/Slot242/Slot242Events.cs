/*
 * Event payload classes for the pig respins. The copper and red pig updates carry a win amount as
 * a double. The pig price update and respin retrigger carry no data, so the type alone tells
 * receivers what happened.
 */
using Slots.Common.API.Model.UserInfo;

namespace TelmeRia.Slot.SlotCommon.Slot242
{
    public class Slot242Events
    {
        public class OnCopperPigWinUpdate
        {
            public double WinAmount { get; }

            public OnCopperPigWinUpdate(double amount)
            {
                WinAmount = amount;
            }
        }
        
        public class OnRedPigWinUpdate
        { 
            public double WinAmount { get; }

            public OnRedPigWinUpdate(double amount)
            {
                WinAmount = amount;
            }
        }
        
        public class OnPigPriceUpdate
        {
        }
        
        public class OnRespinRetrigger
        {
        }
    }
}
