using TelmeRia.Core;

namespace TelmeRia.Shared.Slot.Events.ExtraWinEvents
{
    /// <summary>
    /// The mega-win popup to show. The sender has taken a reference on Awaiter and waits on its task; the handler
    /// releases it when the popup is done.
    /// </summary>
    public class MegaWin
    {
        public Awaiter Awaiter { get; }

        public MegaWin(Awaiter awaiter)
        {
            Awaiter = awaiter;
        }
    }
}
