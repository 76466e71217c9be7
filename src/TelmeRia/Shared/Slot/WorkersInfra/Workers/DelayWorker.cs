using System.Threading;
using System.Threading.Tasks;
using Monosyne;

namespace TelmeRia.Shared.Slot.WorkersInfra.Workers
{
    /// <summary>
    /// Waits the given game time in milliseconds, counted on the frame pulse, so the pause follows
    /// the game clock. The wait ends on the first frame at or past the delay (a delay of 0 waits one
    /// frame); cancelling the token cancels the wait.
    /// </summary>
    public class DelayWorker : IWorker
    {
        private readonly IFramePulse _framePulse;
        private readonly int _delay;

        public DelayWorker(IFramePulse framePulse, int delay)
        {
            _framePulse = framePulse;
            _delay = delay;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            var completion = new TaskCompletionSource<bool>();
            var elapsed = 0f;
            CancellationTokenRegistration registration = default;
            System.Action<float> onFrame = null;
            onFrame = frameTime =>
            {
                elapsed += frameTime;
                if (elapsed < _delay)
                {
                    return;
                }

                _framePulse.FramePulsate -= onFrame;
                registration.Dispose();
                completion.TrySetResult(true);
            };

            _framePulse.FramePulsate += onFrame;
            registration = token.Register(() =>
            {
                _framePulse.FramePulsate -= onFrame;
                completion.TrySetCanceled(token);
            });

            return completion.Task;
        }
    }
}
