/*
 * Drives interval actions from the frame pulse. StartActionAsync adds a run and returns its task,
 * OnFrame begins and then steps each run until it is done, and End, Dispose and token cancellation
 * end runs early. The frame handler stays subscribed only while a run is pending, and every exit
 * path goes through Remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions.Interval;

namespace Slots.Common.Utils
{
    /// <summary>
    /// Runs interval actions on the frame pulse and hands back tasks that finish when the actions end
    /// (cancelled when the launcher's token source is cancelled).
    /// </summary>
    public class ActionLauncher : IDisposable
    {
        private readonly IFramePulse _framePulse;
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly List<Run> _runs = new List<Run>();

        public ActionLauncher(IFramePulse framePulse, CancellationTokenSource cancellationTokenSource = null)
        {
            _framePulse = framePulse;
            _cancellationTokenSource = cancellationTokenSource;
        }

        /// <summary>True while an action started here is running.</summary>
        public bool Started => _runs.Count > 0;

        /// <summary>While true the frames do not step the running actions.</summary>
        public bool Pause { get; set; }

        public Task StartActionAsync(AbstractIntervalAction action, CancellationToken cancellationToken = default)
        {
            // With a launcher source, cancelling either that source or the caller's token cancels
            // the run.
            var token = _cancellationTokenSource == null
                ? cancellationToken
                : CancellationTokenSource.CreateLinkedTokenSource(_cancellationTokenSource.Token, cancellationToken).Token;
            // An already cancelled token yields a cancelled task without subscribing or adding a
            // run.
            if (token.IsCancellationRequested)
            {
                return Task.FromCanceled(token);
            }

            var run = new Run(action);
            // Subscribes on the first run only; Remove unsubscribes when the last run leaves.
            if (_runs.Count == 0)
            {
                _framePulse.FramePulsate += OnFrame;
            }

            _runs.Add(run);
            if (token.CanBeCanceled)
            {
                // If the token cannot cancel, Registration stays default, and disposing a default
                // registration does nothing.
                run.Registration = token.Register(() => Cancel(run, token));
            }

            return run.Completion.Task;
        }

        /// <summary>Runs the actions one after another.</summary>
        public Task StartActionsAsync(IEnumerable<AbstractIntervalAction> actions, CancellationToken cancellationToken = default)
        {
            return StartActionAsync(new SequenceInterval(actions), cancellationToken);
        }

        /// <summary>Ends every running action; their tasks finish.</summary>
        public void End()
        {
            // Iterates over a copy because Complete removes runs from _runs.
            foreach (var run in _runs.ToList())
            {
                // A run not yet begun completes without Begin or End being called on its action.
                if (run.Begun)
                {
                    run.Action.End();
                }

                Complete(run);
            }
        }

        public void Dispose()
        {
            foreach (var run in _runs.ToList())
            {
                Cancel(run, CancellationToken.None);
            }
        }

        private void OnFrame(float elapsedTime)
        {
            if (Pause)
            {
                return;
            }

            // A run's first frame only begins it, so that frame's time is not stepped. For
            // example, frames of 16 ms give Begin, then steps of 16, 16 and so on.
            foreach (var run in _runs.ToList())
            {
                if (!run.Begun)
                {
                    run.Begun = true;
                    run.Action.Begin();
                }
                else
                {
                    run.Action.Step(elapsedTime);
                }

                // Checked after Begin as well, so an action already done on Begin completes in its
                // first frame.
                if (run.Action.IsDone)
                {
                    Complete(run);
                }
            }
        }

        private void Complete(Run run)
        {
            Remove(run);
            // TrySet tolerates a task already finished by another path. Continuations run
            // asynchronously, so awaiting code does not resume inside the frame loop.
            run.Completion.TrySetResult(true);
        }

        private void Cancel(Run run, CancellationToken token)
        {
            Remove(run);
            run.Completion.TrySetCanceled(token);
        }

        private void Remove(Run run)
        {
            run.Registration.Dispose();
            // Remove returns false for a run already gone, so the count check runs only after an
            // actual removal.
            if (_runs.Remove(run) && _runs.Count == 0)
            {
                _framePulse.FramePulsate -= OnFrame;
            }
        }

        private sealed class Run
        {
            public Run(AbstractIntervalAction action)
            {
                Action = action;
            }

            public AbstractIntervalAction Action { get; }

            public bool Begun { get; set; }

            public CancellationTokenRegistration Registration { get; set; }

            public TaskCompletionSource<bool> Completion { get; } =
                new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        }
    }
}
