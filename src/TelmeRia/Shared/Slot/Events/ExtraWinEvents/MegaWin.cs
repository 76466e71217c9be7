using TelmeRia.Core;
using TelmeRia.Core.EventArgs;

namespace TelmeRia.Shared.Slot.Events.ExtraWinEvents
{
    /// <summary>
    /// The mega-win popup to show. The sender has taken a reference on Awaiter and waits on its task; the handler
    /// releases it when the popup is done.
    /// </summary>
    public class MegaWin : IAwaitEvent
    {
        public Awaiter Awaiter { get; }

        public MegaWin(Awaiter awaiter)
        {
            Awaiter = awaiter;
        }
    }
}
