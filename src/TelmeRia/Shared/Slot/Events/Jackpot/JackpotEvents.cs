using TelmeRia.Shared.Slot.Common.Events;
using TelmeRia.Shared.Slot.Components.Jackpot;

namespace TelmeRia.Shared.Slot.Events.Jackpot
{
    public static class JackpotEvents
    {
        /// <summary>
        /// A jackpot was won, its prize times Multiplier. The sender waits on Task until the jackpot's
        /// presentation is over and its handler calls Release.
        /// </summary>
        public class Won : AwaitEvent
        {
            public IJackpotItem JackpotItem { get; }

            public int Multiplier { get; }

            public Won(IJackpotItem jackpotItem, int multiplier)
            {
                JackpotItem = jackpotItem;
                Multiplier = multiplier;
            }
        }
    }
}
