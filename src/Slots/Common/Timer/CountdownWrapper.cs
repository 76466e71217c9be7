using System;
using Monosyne;

namespace Slots.Common.Timer
{
    /// <summary>
    /// Counts down to an end time with the frames of the game: tells the time left once a second, and when it
    /// is up tells zero and calls the finish action once. Initialize again restarts it; Dispose stops it.
    /// </summary>
    public class CountdownWrapper : IDisposable
    {
        private readonly IFramePulse _framePulse;
        private Action<TimeSpan> _onTick;
        private Action _onFinished;
        private DateTime _endTime;
        private long _lastSecond = -1;
        private bool _running;

        public CountdownWrapper(Game game)
        {
            _framePulse = game.FramePulse;
        }

        public TimeSpan TimeLeft
        {
            get
            {
                var left = _endTime - DateTime.UtcNow;
                return left > TimeSpan.Zero ? left : TimeSpan.Zero;
            }
        }

        public void Initialize(Action<TimeSpan> onTick, DateTime endTime, Action onFinished = null)
        {
            _onTick = onTick;
            _onFinished = onFinished;
            _endTime = endTime;
            _lastSecond = -1;
            if (!_running)
            {
                _running = true;
                _framePulse.FramePulsate += OnFramePulsate;
            }

            Tick();
        }

        public void Dispose()
        {
            if (!_running)
            {
                return;
            }

            _running = false;
            _framePulse.FramePulsate -= OnFramePulsate;
        }

        private void OnFramePulsate(float elapsed)
        {
            Tick();
        }

        private void Tick()
        {
            var left = TimeLeft;
            var second = (long) Math.Ceiling(left.TotalSeconds);
            if (second == _lastSecond)
            {
                return;
            }

            _lastSecond = second;
            _onTick?.Invoke(left);
            if (left == TimeSpan.Zero)
            {
                var finished = _onFinished;
                Dispose();
                finished?.Invoke();
            }
        }
    }
}
