/*
 * Schedules and cancels local reminders through AlarmManager, each alarm firing a broadcast to
 * ReminderBroadcastReceiver carrying the message as extras. Four fixed request codes act as alarm
 * slots: scheduling fills them by list position, and cancelling rebuilds a matching pending intent
 * for every slot. Scheduling errors are reported to the error stream per notification rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Java.Util;
using Slots.Common.Notifications.Analytics;
using Slots.Common.Notifications.Local;
using XLog;
using Math = System.Math;

namespace Slots.Android.Notifications
{
    public class AndroidLocalNotificationProcessor : ILocalNotificationProcessor
    {
        private readonly Context _context;
        private readonly ILocalNotificationErrorEventStream _errorEventStream;
        private readonly AlarmManager _alarmManager;

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AndroidLocalNotificationProcessor), null);
        /// <summary>
        /// Each code is one alarm slot, so at most four notifications can be pending at once.
        /// </summary>
        private static readonly int[] LocalNotificationIds = {2838, 2839, 2840, 2841};

        public AndroidLocalNotificationProcessor(Context context, ILocalNotificationErrorEventStream errorEventStream)
        {
            _context = context;
            _errorEventStream = errorEventStream;
            _alarmManager = (AlarmManager)_context.GetSystemService(Context.AlarmService);
        }

        public void CancelNotifications()
        {
            foreach (var notificationId in LocalNotificationIds)
            {
                var alarmIntent = new Intent(_context, typeof(ReminderBroadcastReceiver));
                // Pending intents match on request code and intent target, not extras, so a plain
                // intent finds an alarm that was scheduled with a message bundle.
                var pendingIntent = PendingIntent.GetBroadcast(_context, notificationId, alarmIntent, PendingIntentFlags.CancelCurrent);
                _alarmManager.Cancel(pendingIntent);
            }
        }

        public void ScheduleNotification(List<ScheduledNotification> scheduledNotifications)
        {
            // Entries past the fourth are ignored.
            for (int i = 0; i < Math.Min(scheduledNotifications.Count, LocalNotificationIds.Length); i++)
            {
                var scheduledNotification = scheduledNotifications[i];

                var message = scheduledNotification.LocalMessage;
                var trigger = scheduledNotification.StartTime - DateTime.Now;
                // A fresh calendar is taken for each entry, so each offset is measured from now.
                var calendar = Calendar.Instance;

                // Future start times use their exact delay, e.g. two hours ahead gives 7,200,000
                // ms; a start time now or past fires after 10 seconds. The int cast holds delays
                // up to about 24.8 days.
                calendar.Add(CalendarField.Millisecond, (int)(trigger.Ticks > 0
                        ? trigger.TotalMilliseconds
                        : 10000));

                var alarmIntent = new Intent(_context, typeof(ReminderBroadcastReceiver));
                alarmIntent.PutExtras(message.ToBundle());

                // CancelCurrent drops any existing pending intent for this slot so the new extras
                // take effect.
                var pendingIntent = PendingIntent.GetBroadcast(_context, LocalNotificationIds[i], alarmIntent, PendingIntentFlags.CancelCurrent);

                try
                {
                    if (scheduledNotification.IsRepeated)
                        _alarmManager.SetRepeating(AlarmType.RtcWakeup, calendar.TimeInMillis, (long)scheduledNotification.RepeatedInterval.TotalMilliseconds, pendingIntent);
                    else
                        _alarmManager.Set(AlarmType.RtcWakeup, calendar.TimeInMillis, pendingIntent);
                }
                catch (Exception exc)
                {
                    // The failure is reported and the loop goes on to the remaining entries.
                    _errorEventStream.ScheduleLocalNotificationError($"Failed to schedule notification {scheduledNotifications[i]}", exc);
                }
            }
        }
    }
}
