/*
 * Watchdog that raises Lost when Beat has not been called for longer than a threshold, and
 * Restored on the first Beat after that. Start launches a polling loop that checks the time since
 * the last beat once every checkDelay. After Lost the loop ends, and the watchdog must be started
 * again. Stop cancels the loop and clears the lost state.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Nucleus.Extensions;
using Nucleus.Logging;

namespace Nucleus.Protocols
{
    internal class Heartbeat
    {
        private static readonly Logger Log = LogManager.GetLogger(nameof(Heartbeat));

        private readonly TimeSpan _threshold;
        private readonly TimeSpan _checkDelay;
        private readonly string _key;
        private readonly LogContext _logContext;

        private readonly object _lockBeatTime = new object();
        private DateTime _lastBeatTime;

        private CancellationTokenSource _cts;
        private bool _isStarted;
        private bool _lost;

        public event Action Lost = () => { };
        public event Action Restored = () => { };

        public Heartbeat(TimeSpan threshold, TimeSpan checkDelay, string key, LogContext logContext)
        {
            _threshold = threshold;
            _checkDelay = checkDelay;
            _key = key;
            _logContext = logContext;
        }

        public void Start()
        {
            // Start throws while a loop is running. It can be called again once Lost has fired or
            // after Stop.
            if (_isStarted)
            {
                throw new InvalidOperationException("Heartbeat already started");
            }

            _isStarted = true;

            AwaitingLoop().AvoidUnobserved(_logContext);
        }

        private async Task AwaitingLoop()
        {
            // The local copy keeps this run waiting on its own token even if Stop or a later Start
            // replaces _cts.
            var cts = _cts = new CancellationTokenSource();

            // Starting resets the beat time, so a full threshold passes before the first Lost.
            UpdateLastBeatTime();

            // Detection lags by up to one checkDelay: with an 800ms threshold and 100ms checks,
            // Lost fires 800 to 900ms after the last beat.
            while (IsAlive())
            {
                try
                {
                    await Task.Delay(_checkDelay, cts.Token).ConfigureAwait(false);
                }
                catch (OperationCanceledException)
                {
                    Log.Info(_logContext, $"{_key} -> Canceled");
                    return;
                }
            }

            _lost = true;
            // Cleared before raising Lost so a Lost handler can call Start again, as the
            // protocol's heartbeat handlers do.
            _isStarted = false;
            _cts = null;

            Log.Info(_logContext, $"{_key} -> Lost, {_threshold.TotalMilliseconds}ms passed");

            Lost();
        }

        public void Stop()
        {
            _cts?.Cancel();
            _cts = null;

            // Clearing _lost means a Beat after Stop raises no Restored.
            _lost = false;
            _isStarted = false;
        }

        public void Beat()
        {
            UpdateLastBeatTime();

            if (_lost)
            {
                _lost = false;

                Restored();
            }
        }

        private void UpdateLastBeatTime()
        {
            lock (_lockBeatTime)
            {
                _lastBeatTime = DateTime.UtcNow;
            }
        }

        private bool IsAlive()
        {
            // The lock keeps reads and writes of _lastBeatTime consistent between Beat callers and
            // the polling loop.
            lock (_lockBeatTime)
            {
                return DateTime.UtcNow - _lastBeatTime < _threshold;
            }
        }
    }
}
