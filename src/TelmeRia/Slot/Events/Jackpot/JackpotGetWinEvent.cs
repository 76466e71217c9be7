using TelmeRia.Shared.Slot.Common.Events;

namespace TelmeRia.Slot.Events.Jackpot
{
    /// <summary>
    /// Asks for the prize won with the jackpot token Token: the listener sets Prize and calls Release,
    /// which completes Task.
    /// </summary>
    public class JackpotGetWinEvent : AwaitEvent
    {
        public string Token { get; }

        public double Prize { get; set; }

        public JackpotGetWinEvent(string token)
        {
            Token = token;
        }
    }
}
