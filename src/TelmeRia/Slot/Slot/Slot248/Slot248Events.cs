/*
 * Message types for Slot248: two awaitable events, one carrying a win amount with a free-spin
 * count and one a win amount with a jackpot name, plus a plain holder for a list of reel indices.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Common.Events;

namespace TelmeRia.Slot.Slot.Slot248
{
    public class Slot248Events
    {
        public class RespinsEndEvent : AwaitEvent
        {
            public long WinAmount { get; }
            public int FsCount { get; }

            public RespinsEndEvent(long winAmount, int fsCount)
            {
                WinAmount = winAmount;
                FsCount = fsCount;
            }
        }

        public class JackpotEvent : AwaitEvent
        {
            public long WinAmount { get; }
            public string JackpotType { get; }

            public JackpotEvent(long winAmount, string jackpotType)
            {
                WinAmount = winAmount;
                JackpotType = jackpotType;
            }
        }

        public class SocksOnReels
        {
            /// <summary>
            /// The constructor stores the list it is given without copying it, so this field and
            /// the caller's list are the same object.
            /// </summary>
            public readonly IReadOnlyList<int> Reels;

            public SocksOnReels(IReadOnlyList<int> reels)
            {
                Reels = reels;
            }
        }
    }
}
