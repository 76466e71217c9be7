// Stands in for Android.App.AlarmManager: sends a pending intent when its time (ms since 1970, UTC) comes,
// once or again at each interval, until cancelled. An alarm set again for an equal pending intent replaces it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Android.App
{
    public class AlarmManager : Java.Lang.Object
    {
        private readonly Dictionary<PendingIntent, Timer> _alarms = new Dictionary<PendingIntent, Timer>();

        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => Schedule(triggerAtMillis, Timeout.Infinite, operation);

        public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation) =>
            Schedule(triggerAtMillis, intervalMillis, operation);

        public void Cancel(PendingIntent operation)
        {
            lock (_alarms)
            {
                foreach (var key in _alarms.Keys.Where(k => k.Equals(operation)).ToList())
                {
                    _alarms[key].Dispose();
                    _alarms.Remove(key);
                }
            }
        }

        private void Schedule(long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
            Cancel(operation);
            var due = Math.Max(0, triggerAtMillis - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            lock (_alarms)
                _alarms[operation] = new Timer(_ => operation.Send(), null, due, intervalMillis);
        }
    }
}
