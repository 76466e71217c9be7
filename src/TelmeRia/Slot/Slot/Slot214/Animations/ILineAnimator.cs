/*
 * Runs a line action as one awaitable task with no arguments.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot214.Animations {
    public interface ILineAnimator {
        Task ExecuteLineActionAsync();
    }
}
