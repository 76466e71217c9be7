using TelmeRia.Core;
using TelmeRia.Core.EventArgs;

namespace TelmeRia.Shared.Slot.Events.ExtraWinEvents
{
    /// <summary>
    /// The free double-XP popup to show. The sender has taken a reference on Awaiter and waits on its task; the handler
    /// releases it when the popup is done.
    /// </summary>
    public class FreeDoubleXP : IAwaitEvent
    {
        public Awaiter Awaiter { get; }

        public FreeDoubleXP(Awaiter awaiter)
        {
            Awaiter = awaiter;
        }
    }
}
