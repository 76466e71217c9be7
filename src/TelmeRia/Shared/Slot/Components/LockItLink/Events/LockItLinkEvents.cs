using TelmeRia.Core;
using TelmeRia.Core.EventArgs;

namespace TelmeRia.Shared.Slot.Components.LockItLink.Events
{
    /// <summary>
    /// Messages of the lock-it-link respin round; the sender waits on each Awaiter until the
    /// listeners are done with it.
    /// </summary>
    public static class LockItLinkEvents
    {
        public class Start : IAwaitEvent
        {
            public Awaiter Awaiter { get; }
            public int MaxReSpinAmount { get; }
            public int ReSpinsAmount { get; }
            public bool IsScatterTypeMinigame { get; }
            public bool IsMaxStackSize { get; }

            public Start(Awaiter awaiter, int maxReSpinAmount, int reSpinsAmount, bool isScatterTypeMinigame, bool isMaxStackSize)
            {
                Awaiter = awaiter;
                MaxReSpinAmount = maxReSpinAmount;
                ReSpinsAmount = reSpinsAmount;
                IsScatterTypeMinigame = isScatterTypeMinigame;
                IsMaxStackSize = isMaxStackSize;
            }
        }

        /// <summary>
        /// The round ended with WinAmount; IsCanceled when an in-game bonus cut it short.
        /// </summary>
        public class End : IAwaitEvent
        {
            public Awaiter Awaiter { get; }
            public int MaxReSpinAmount { get; }
            public int ReSpinsAmount { get; }
            public double WinAmount { get; }
            public bool IsCanceled { get; }

            public End(Awaiter awaiter, int maxReSpinAmount, int reSpinsAmount, double winAmount, bool isCanceled)
            {
                Awaiter = awaiter;
                MaxReSpinAmount = maxReSpinAmount;
                ReSpinsAmount = reSpinsAmount;
                WinAmount = winAmount;
                IsCanceled = isCanceled;
            }
        }

        /// <summary>
        /// The bonus of the round is being recovered; the recovery waits on Awaiter.
        /// </summary>
        public class BonusRecovery : IAwaitEvent
        {
            public Awaiter Awaiter { get; }

            public BonusRecovery(Awaiter awaiter)
            {
                Awaiter = awaiter;
            }
        }
    }
}
