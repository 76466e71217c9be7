using System;
using System.Threading.Tasks;

namespace Slots.Common
{
    /// <summary>
    /// Runs work on the game thread (in the frame loop).
    /// </summary>
    public interface IDispatcher
    {
        /// <summary>
        /// Runs the action at the next frame; the task ends when it has run.
        /// </summary>
        Task ToGameThreadAsync(Action action);
    }
}
