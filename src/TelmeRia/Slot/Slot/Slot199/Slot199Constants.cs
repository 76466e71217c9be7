/*
 * Holds the jackpot id of the grand jackpot, which is 3.
 */
namespace TelmeRia.Slot.Slot.Slot199
{
    public class Slot199Constants
    {
        public const int GrandJackpotId = 3;
    }
}
