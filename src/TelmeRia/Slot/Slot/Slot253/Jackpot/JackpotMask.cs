/*
 * Pairs a jackpot id with per-reel flags selecting which reels it uses.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public class JackpotMask
    {
        public int JackpotId;
        public IList<bool> ReelList;
    }
}
