/*
 * Animates a displayed time value from a start span to an end span by interpolating milliseconds
 * over frame pulses and passing each value to a callback. Start shows the start value, waits an
 * idle interval, then counts. StartAsync counts at once and completes its task when the activator
 * ends. Both paths build a fresh activator and share UpdateTime, which stops the animation once
 * the stored token is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Utils;

namespace ZALVETIA.Common.UI.UserInterface.SuperBonus
{
    public class TimeCountingAnimator
    {
        private readonly IFramePulse _framePulse;
        private readonly TimeSpan _startValue;
        private readonly TimeSpan _endValue;
        private Action<TimeSpan> _updateAction;
        private CancellationToken _cancelationToken;

        private ActionActivator _actionActivator;

        /// <summary>
        /// Idle delay before counting, used by Start only, in the same units as CountingDuration.
        /// </summary>
        private const int EmptyDuration = 1500;

        private int _countingDuration = 2000;

        public TimeCountingAnimator(TimeSpan startValue, TimeSpan endValue, IFramePulse framePulse,
            Action<TimeSpan> updateAction)
        {
            _framePulse = framePulse;
            _startValue = startValue;
            _endValue = endValue;
            _updateAction = updateAction;
        }

        /// <summary>
        /// Read when the counting action is built, so a change affects only Start or StartAsync
        /// calls made afterwards.
        /// </summary>
        public int CountingDuration
        {
            get => _countingDuration;
            set => _countingDuration = value;
        }

        public void Start()
        {
            _actionActivator = new ActionActivator(_framePulse, null);

            // Start stores no token, so its updates check the token the last StartAsync stored, or
            // the default token, which is never cancelled.
            _updateAction?.Invoke(_startValue);

            _actionActivator.Action = new SequenceInterval(new List<AbstractIntervalAction>
            {
                new EmptyIntervalAction(EmptyDuration),
                CountingAnimation()
            });

            _actionActivator.Start();
        }

        public async Task<bool> StartAsync(CancellationToken token)
        {
            var tcs = new TaskCompletionSource<bool>();

            _cancelationToken = token;
            _actionActivator = new ActionActivator(_framePulse, null);

            UpdateTime(_startValue);

            _actionActivator.Action = new SequenceInterval(new AbstractIntervalAction[]
            {
                new IntervalAction(CountingAnimation())
            });

            _actionActivator.Start();

            // The task's result is always true, and TrySetResult ignores any later Ended raise.
            _actionActivator.Ended += () => { tcs.TrySetResult(true); };

            return await tcs.Task;
        }

        private void UpdateTime(TimeSpan time)
        {
            if (_cancelationToken.IsCancellationRequested)
            {
                Stop();
                return;
            }

            _updateAction?.Invoke(time);
        }

        /// <summary>
        /// Requires a prior Start or StartAsync to have created the activator. If the activator has
        /// not started, the call does nothing.
        /// </summary>
        public void Stop()
        {
            if (_actionActivator.Started)
            {
                _actionActivator.Stop();
            }
        }

        private AbstractIntervalAction CountingAnimation()
        {
            // Values run from start to end milliseconds with the linear helper. Example: 0 to 60 s
            // over a duration of 2000 gives 30000 ms, shown as 30 s, halfway through.
            var timeValueAction = new InterpolateIntervalAction<double>()
                .WithParameters(_countingDuration,
                    _startValue.TotalMilliseconds,
                    _endValue.TotalMilliseconds,
                    MathHelper.LinearInterpolation);

            timeValueAction.ValueChange +=
                v => { UpdateTime(TimeSpan.FromMilliseconds(v)); };

            return timeValueAction;
        }
    }
}
