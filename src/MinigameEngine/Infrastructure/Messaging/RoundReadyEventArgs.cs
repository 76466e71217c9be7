using System;

namespace MinigameEngine.Infrastructure.Messaging
{
    /// <summary>
    /// Raised when a round has handled its message and waits for the user.
    /// </summary>
    public class RoundReadyEventArgs : EventArgs
    {
        public RoundReadyEventArgs(int roundIndex, IRoundMessage roundContext)
        {
            RoundIndex = roundIndex;
            RoundContext = roundContext;
        }

        public int RoundIndex { get; }

        public IRoundMessage RoundContext { get; }
    }
}
