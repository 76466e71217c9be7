/*
 * Sends each prize query to the parser that the subclass's GetParser picks for that prize; GetType
 * reads only the parser's Type, while the other three pass the prize to the parser.
 */
using TelmeRia.Minigame.MiniGame196.StateParsers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196.StateProovider
{
    public abstract class AbstractPrizeStateProvider<T> : IPrizeStateProvider<T> where T : IBonusPrizeMessage
    {
        protected abstract IStateParser<T> GetParser(T prize);

        public BonusPrizeType GetType(T prize)
        {
            return GetParser(prize).Type;
        }

        public double GetValue(T prize)
        {
            return GetParser(prize).GetValue(prize);
        }

        public string GetString(T prize)
        {
            return GetParser(prize).GetString(prize);
        }

        public string GetState(T prize)
        {
            return GetParser(prize).GetState(prize);
        }
    }
}
