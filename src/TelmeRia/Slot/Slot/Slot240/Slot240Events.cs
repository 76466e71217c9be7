/*
 * Defines Slot240 messages: FreeSpinAdded carries an awaiter whose task the sender waits on, and
 * RapidFireWin carries the total win and the rapid count.
 */
using TelmeRia.Core;
using TelmeRia.Core.EventArgs;
using TelmeRia.Shared.Slot.Common.Events;

namespace TelmeRia.Slot.Slot.Slot240;

public class Slot240Events
{
    public class FreeSpinAdded(Awaiter awaiter) : IAwaitEvent
    {
        public Awaiter Awaiter { get; } = awaiter;
    }

    public class RapidFireWin(long totalWin, int rapidCount) : AwaitEvent
    {
        public long TotalWin { get; } = totalWin;
        public int RapidCount { get; } = rapidCount;
    }
}
