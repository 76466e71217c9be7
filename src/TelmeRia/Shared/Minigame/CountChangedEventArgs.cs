using System;

namespace TelmeRia.Shared.Minigame
{
    /// <summary>
    /// A count a bonus game reports to the machine, such as the points it won.
    /// </summary>
    public class CountChangedEventArgs : EventArgs
    {
        public CountChangedEventArgs(long count)
        {
            Count = count;
        }

        public long Count { get; }
    }
}
