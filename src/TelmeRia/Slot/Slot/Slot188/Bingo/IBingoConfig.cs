/*
 * Bingo timing settings: fly and win line durations, a delay with per-line delay states, and an
 * instant play amount and delay.
 */
namespace TelmeRia.Slot.Slot.Slot188.Bingo
{
    internal interface IBingoConfig
    {
        int BingoFlyDuration { get; }
        int BonusFlyDuration { get; }
        int BingoWinLineDuration { get; }
        int BingoWinLineDelayDuration { get; }
        bool[] BingoWinLineDelayStates { get; }
        int BingoInstantPlayAmount { get; }
        int BingoInstantPlayDelay { get; }
        int BingoDelayBeforePlayWinLine { get; }
    }
}
