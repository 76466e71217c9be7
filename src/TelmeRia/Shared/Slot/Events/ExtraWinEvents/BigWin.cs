using TelmeRia.Core;
using TelmeRia.Core.EventArgs;

namespace TelmeRia.Shared.Slot.Events.ExtraWinEvents
{
    /// <summary>
    /// The big-win popup to show. The sender has taken a reference on Awaiter and waits on its task; the handler
    /// releases it when the popup is done.
    /// </summary>
    public class BigWin : IAwaitEvent
    {
        public Awaiter Awaiter { get; }

        public BigWin(Awaiter awaiter)
        {
            Awaiter = awaiter;
        }
    }
}
