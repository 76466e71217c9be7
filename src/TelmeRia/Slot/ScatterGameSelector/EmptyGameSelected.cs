using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.ScatterGameSelector
{
    /// <summary>
    /// No pick came back (the request gave nothing): no options, nothing selected, type None
    /// and no win, so whoever handles it changes nothing.
    /// </summary>
    public class EmptyGameSelected : GameSelected
    {
        public EmptyGameSelected() : base(new List<ScatterInfo>(), -1)
        {
        }
    }
}
