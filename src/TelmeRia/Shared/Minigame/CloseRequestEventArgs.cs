using System;
using Slots.Common.Machines;

namespace TelmeRia.Shared.Minigame
{
    /// <summary>
    /// A bonus game asks to be closed: with the parameters it was started with, and whether it is
    /// closed before it has finished.
    /// </summary>
    public class CloseRequestEventArgs : EventArgs
    {
        public CloseRequestEventArgs(MinigameStartParams startParams)
        {
            StartParams = startParams;
        }

        public MinigameStartParams StartParams { get; }

        public bool IsForceClose { get; set; }
    }
}
