/*
 * Parser tied to one BonusPrizeType that decides whether it accepts a prize and yields a prize's
 * value, text and state.
 */
using Slots.Common.API.Model.Machine;
using System;

namespace TelmeRia.Minigame.MiniGame196.StateParsers
{
    public interface IStateParser<T> where T : IBonusPrizeMessage
    {
        BonusPrizeType Type { get; }
        bool IsAccepted(T prize);
        double GetValue(T prize);
        string GetString(T prize);
        string GetState(T prize);
    }
}
