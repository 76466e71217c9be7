// Stand-in for the engine's frame pulse extensions (Monosyne.Ext): run an action on the frame loop.
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace Monosyne.Ext
{
    public static class FramePulseExtensions
    {
        /// <summary>Finishes (true) when the action has ended; cancelled with the token.</summary>
        public static Task<bool> StartActionAsync(this IFramePulse framePulse, AbstractAction action, CancellationToken token = default)
        {
            if (token.IsCancellationRequested)
            {
                return Task.FromCanceled<bool>(token);
            }

            var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            var activator = new ActionActivator(framePulse, action);
            var registration = token.Register(() =>
            {
                activator.Stop();
                completion.TrySetCanceled(token);
            });
            activator.Ended += () =>
            {
                registration.Dispose();
                completion.TrySetResult(true);
            };
            activator.Start();
            return completion.Task;
        }

        /// <summary>Like StartActionAsync, but a cancelled run finishes quietly instead of throwing.</summary>
        public static async Task StartActionSafeAsync(this IFramePulse framePulse, AbstractIntervalAction action, CancellationToken cancellationToken = default)
        {
            try
            {
                await framePulse.StartActionAsync(action, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
