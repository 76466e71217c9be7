/*
 * Plain data holder for a wheel spin outcome: chosen value, jackpot id, total win, jackpot flag
 * and win type.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot263.Scatter
{
    public class WheelOfFortuneResult
    {
        public int Choose;
        public int JackpotId;
        public long TotalWin;
        public bool IsJackpotWon;
        public ExtraWinType WinType;
    }
}
