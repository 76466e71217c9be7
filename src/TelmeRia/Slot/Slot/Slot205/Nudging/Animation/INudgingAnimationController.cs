/*
 * Starts an awaitable, cancellable nudge animation for one reel in an integer direction.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot205.Nudging.Animation {
    interface INudgingAnimationController {
        Task StartNudgeAnimationAsync(int reel, int direction, CancellationToken token);
    }
}
