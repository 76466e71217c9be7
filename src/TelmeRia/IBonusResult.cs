/*
 * Exposes a bonus outcome's total win, sub-game id, initial lines and free-spin count.
 */
namespace TelmeRia
{
    public interface IBonusResult
    {
        long ShareTotalWin { get; }

        int SubGameId { get; }

        int InitialLines { get; }

        int FreeSpinsCount { get; }
    }
}
