using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.Events.ExtraWinEvents
{
    /// <summary>
    /// An extra win announced by a message from outside the spin; big and mega wins among them
    /// become BigWin and MegaWin messages.
    /// </summary>
    public class ExtraWinMessagingEvent
    {
        public ExtraWinType WinType { get; }

        public ExtraWinMessagingEvent(ExtraWinType winType)
        {
            WinType = winType;
        }
    }
}
