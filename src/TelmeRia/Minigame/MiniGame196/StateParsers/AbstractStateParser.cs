/*
 * Base for prize parsers: a prize is accepted when its type matches Type, and by default it shows
 * value 0, that value as text and state "default".
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.MiniGame196.StateParsers
{
    public abstract class AbstractStateParser<T> : IStateParser<T> where T : IBonusPrizeMessage
    {
        public abstract BonusPrizeType Type { get; }

        public bool IsAccepted(T prize)
        {
            return prize.type == Type;
        }

        public virtual double GetValue(T prize)
        {
            return 0;
        }
            
        public virtual string GetString(T prize)
        {
            // Subclasses that override only GetValue get its plain ToString here.
            return GetValue(prize).ToString();
        }
            
        public virtual string GetState(T prize)
        {
            return "default";
        }
    }
}
