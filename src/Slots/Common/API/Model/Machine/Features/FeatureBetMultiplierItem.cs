/*
 * Describes one feature bet option: a bet id with a long value, an active flag, and a list of reel
 * indexes.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine.Features
{
    public class FeatureBetMultiplierItem
    {
        public bool Active { get; set; }
        public int BetId { get; set; }
        public long BetValue { get; set; }
        public List<int> Reels { get; set; }
    }
}
