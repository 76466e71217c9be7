/*
 * Exposes an IsCollected flag for the board game.
 */
namespace TelmeRia.Slot.BoardGame
{
    public interface IBoardGameCollectStatusProvider
    {
        bool IsCollected { get; }
    }
}
