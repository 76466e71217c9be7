/*
 * Derives a prize's BonusPrizeType, numeric value, display string and state name from a bonus
 * prize message.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196.StateProovider
{
    public interface IPrizeStateProvider<T> where T : IBonusPrizeMessage
    {
        /// <summary>
        /// Takes a prize argument, so it is an overload separate from object.GetType().
        /// </summary>
        BonusPrizeType GetType(T prize);
        double GetValue(T prize);
        string GetString(T prize);
        string GetState(T prize);
    }
}
