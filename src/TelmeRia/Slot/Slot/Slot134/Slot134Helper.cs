/*
 * Sorts a wheel sector id into a coins sector (even ids 0 to 14) or a collectable free-spins
 * sector (1 or 9).
 */
namespace TelmeRia.Slot.Slot.Slot134
{
    public static class Slot134Helper
    {
        public static bool IsCoinsMinigame(int minigameId)
        {
            return Slot134Constants.CoinsPositions.Contains(minigameId);
        }

        public static bool IsCollectableMinigame(int minigameId)
        {
            return Slot134Constants.FreeSpinsCollectablePositions.Contains(minigameId);
        }
    }
}
