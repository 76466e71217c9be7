// Stand-in for the engine's Monosyne.Ext.Utils.Animator: interpolates a value from one end to the other over a
// duration in milliseconds on the frame pulse, handing each frame's value to a callback. Stop (and Dispose) halts
// every running interpolation where it is; their tasks then finish.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Utils;

namespace Monosyne.Ext.Utils
{
    public class Animator : IDisposable
    {
        private readonly IFramePulse _framePulse;
        private readonly List<ActionActivator> _running = new List<ActionActivator>();

        public Animator(IFramePulse framePulse)
        {
            _framePulse = framePulse;
        }

        public void LinearInterpolation(float duration, float from, float to, Action<float> onValue, Action onDone = null)
        {
            Start(duration, from, to, onValue, MathHelper.LinearInterpolation, null, onDone);
        }

        /// <summary>Like LinearInterpolation, with the share of time passed mapped through the time function.</summary>
        public void LinearInterpolationWithDone(float duration, float from, float to, Action<float> onValue,
            Func<float, float> timeFunction, Action onDone)
        {
            Start(duration, from, to, onValue, MathHelper.LinearInterpolation, timeFunction, onDone);
        }

        public Task LinearInterpolationAsync(float duration, float from, float to, Action<float> onValue)
        {
            return InterpolateAsync(duration, from, to, onValue, MathHelper.LinearInterpolation);
        }

        public Task LinearInterpolationAsync(float duration, long from, long to, Action<long> onValue)
        {
            return InterpolateAsync(duration, from, to, onValue, (a, b, amount) => a + (long) System.Math.Round((b - a) * (double) amount));
        }

        /// <summary>Finishes when the value has reached its end, or when the animator is stopped.</summary>
        public Task InterpolateAsync<T>(float duration, T from, T to, Action<T> onValue, Func<T, T, float, T> interpolate)
        {
            var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            Start(duration, from, to, onValue, interpolate, null, () => completion.TrySetResult(true));
            return completion.Task;
        }

        /// <summary>Halts every running interpolation; each reports it is done.</summary>
        public void Stop()
        {
            foreach (var activator in _running.ToArray())
            {
                activator.End();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private void Start<T>(float duration, T from, T to, Action<T> onValue, Func<T, T, float, T> interpolate,
            Func<float, float> timeFunction, Action onDone)
        {
            var action = new InterpolateIntervalAction<T>().WithParameters(duration, from, to, interpolate, timeFunction).WithAction(onValue);
            var activator = new ActionActivator(_framePulse, action);
            activator.Ended += () =>
            {
                _running.Remove(activator);
                onDone?.Invoke();
            };
            _running.Add(activator);
            activator.Start();
        }
    }
}
