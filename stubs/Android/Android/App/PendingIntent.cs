// Stands in for Android.App.PendingIntent: an intent to be sent later on the app's behalf, a broadcast or the
// start of an activity. Two are equal when their request code, kind, action and target are.
using System;
using Android.Content;

namespace Android.App
{
    public class PendingIntent : Java.Lang.Object
    {
        private readonly Context _context;
        private readonly int _requestCode;
        private readonly bool _broadcast;

        private PendingIntent(Context context, int requestCode, Intent intent, bool broadcast)
        {
            _context = context;
            _requestCode = requestCode;
            Intent = intent;
            _broadcast = broadcast;
        }

        public Intent Intent { get; }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent(context, requestCode, new Intent(intent), true);

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent(context, requestCode, new Intent(intent), false);

        /// <summary>
        /// A broadcast goes to the receiver class the intent names (a receiver of the app's manifest), else to the
        /// registered receivers; an activity is started.
        /// </summary>
        public void Send()
        {
            if (!_broadcast)
            {
                _context.StartActivity(Intent);
                return;
            }
            var receiverType = Intent.Component == null ? null : _context.GetType().Assembly.GetType(Intent.Component.ClassName)
                                                                 ?? Application.Context?.GetType().Assembly.GetType(Intent.Component.ClassName);
            if (receiverType != null && typeof(BroadcastReceiver).IsAssignableFrom(receiverType))
                ((BroadcastReceiver) Activator.CreateInstance(receiverType)).OnReceive(_context, new Intent(Intent));
            else
                _context.SendBroadcast(new Intent(Intent));
        }

        public override bool Equals(object obj) =>
            obj is PendingIntent other && other._requestCode == _requestCode && other._broadcast == _broadcast
            && other.Intent.Action == Intent.Action && other.Intent.Component?.ClassName == Intent.Component?.ClassName;

        public override int GetHashCode() => HashCode.Combine(_requestCode, _broadcast, Intent.Action, Intent.Component?.ClassName);
    }
}
