/*
 * Groups a bet id's wheel messages with a mode; an unset ReelWheelFeatureMode defaults to Bonus,
 * the enum's zero value.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class WheelPrizes
    {
        public int BetId { get; set; }
        public WheelFeatureMode ReelWheelFeatureMode { get; set; }
        public List<WheelFeatureMessage> WheelFeatureMessages { get; set; }
    }
}
