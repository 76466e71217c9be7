using System;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot197.Minigame
{
    /// <summary>
    /// Provides methods and events to track the process of the mini game.
    /// </summary>
    internal interface IAutoPlayGameAwaiter
    {
        /// <summary>
        /// Contains method that will be called when the bonus win starts animating.
        /// </summary>
        event Func<int, Task> JackpotWon;

        /// <summary>
        /// Waits for the scene to hide.
        /// </summary>
        /// <returns>Task</returns>
        Task WaitForGameFinishAsync();
    }
}
