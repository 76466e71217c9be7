// Stand-in for the engine's Monosyne.GameTimer: raises Elapsed after its interval, once or at every interval,
// counting the milliseconds of a frame pulse (or of the clock when it has none). It runs from its creation.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Monosyne
{
    public class GameTimer
    {
        public enum TimerMode
        {
            Once,
            Interval
        }

        private readonly IFramePulse _framePulse;
        private readonly TimerMode _mode;
        private float _interval;
        private float _passed;
        private Timer _clock;
        private SynchronizationContext _context;
        private bool _running;

        public GameTimer(float interval, IFramePulse framePulse, TimerMode mode = TimerMode.Interval)
        {
            _interval = interval;
            _framePulse = framePulse;
            _mode = mode;
            Start();
        }

        public GameTimer(float interval, TimerMode mode = TimerMode.Interval) : this(interval, null, mode)
        {
        }

        public event Action Elapsed;

        public void Start()
        {
            if (_running) return;
            _running = true;
            _passed = 0;
            if (_framePulse != null)
            {
                _framePulse.FramePulsate += OnFramePulsate;
                return;
            }
            _context = SynchronizationContext.Current;
            var period = _mode == TimerMode.Interval ? (long) _interval : Timeout.Infinite;
            _clock = new Timer(_ => Post(Fire), null, (long) _interval, period);
        }

        public void Stop()
        {
            if (!_running) return;
            _running = false;
            if (_framePulse != null) _framePulse.FramePulsate -= OnFramePulsate;
            _clock?.Dispose();
            _clock = null;
        }

        /// <summary>Counts the interval again from now.</summary>
        public void Reset()
        {
            Stop();
            Start();
        }

        public void ResetTo(float interval)
        {
            _interval = interval;
            Reset();
        }

        private void OnFramePulsate(float elapsed)
        {
            _passed += elapsed;
            if (_passed < _interval) return;
            _passed -= _interval;
            Fire();
        }

        private void Post(Action action)
        {
            if (_context == null) action();
            else _context.Post(_ => action(), null);
        }

        private void Fire()
        {
            if (!_running) return;
            if (_mode == TimerMode.Once) Stop();
            Elapsed?.Invoke();
        }

        /// <summary>A task that ends after the milliseconds of the frame pulse (of the clock when null).</summary>
        public static Task Wait(double milliseconds, IFramePulse pulse = null, CancellationToken token = default)
        {
            if (pulse == null) return Task.Delay(TimeSpan.FromMilliseconds(System.Math.Max(0, milliseconds)), token);
            var source = new TaskCompletionSource<bool>();
            var passed = 0.0;
            Action<float> onPulse = null;
            onPulse = elapsed =>
            {
                passed += elapsed;
                if (passed < milliseconds) return;
                pulse.FramePulsate -= onPulse;
                source.TrySetResult(true);
            };
            if (milliseconds <= 0) return Task.CompletedTask;
            pulse.FramePulsate += onPulse;
            token.Register(() =>
            {
                pulse.FramePulsate -= onPulse;
                source.TrySetCanceled(token);
            });
            return source.Task;
        }

        public static Task Wait(TimeSpan time, IFramePulse pulse = null, CancellationToken token = default)
        {
            return Wait(time.TotalMilliseconds, pulse, token);
        }
    }
}
