/*
 * Default tuning values for the bingo animations and win-line playback, read through IBingoConfig.
 * Every property has a setter, so a loaded config can override any default.
 * BingoWinLineDelayStates holds five flags, of which only the first two are true.
 */
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot188.Bingo
{
    public class Slot188BingoConfig : IBingoConfig
    {
        public int BingoFlyDuration { get; set; } = 600;
        public int BonusFlyDuration { get; set; } = 500;
        public int SurpriseMonkeyWaitDuration { get; set; } = 100;

        public int BingoDelayBeforePlayWinLine { get; set; } = 1500;
        public int BingoWinLineDuration { get; set; } = 150;
        public int BingoWinLineDelayDuration { get; set; } = 900;
        public bool[] BingoWinLineDelayStates { get; set; } = {true, true, false, false, false};
        public int BingoInstantPlayAmount { get; set; } = 3;
        public int BingoInstantPlayDelay { get; set; } = 900;
    }
}
