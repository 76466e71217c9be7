/*
 * Extends the shared event aggregator with two Android lifecycle sources, new intents and activity
 * creation with its saved-state bundle, and ties any debug subscriptions to a cancellation token
 * that Dispose cancels before disposing both sources.
 */
using System;
using System.Threading;
using Android.Content;
using Android.OS;
using Core.Events;
using Slots.Common;
using Slots.Common.Log;
using XLog;
using ActivityType = Android.App.Activity;

namespace Slots.Android
{
    public class AndroidEventAggregator : EventAggregatorBase
    {
        private readonly CancellationTokenSource _logToken;

        public AndroidEventAggregator()
        {
            _logToken = new CancellationTokenSource();
        }

        public readonly HistoricalEventSource<Intent> OnNewIntent =
            new HistoricalEventSource<Intent>();
        
        public readonly EventSource<Tuple<ActivityType, Bundle>> OnCreate =
            new EventSource<Tuple<ActivityType, Bundle>>();

        /// <summary>
        /// The Conditional attribute drops calls to this method unless DEV_BUILD is defined; its
        /// subscriptions end when _logToken is cancelled.
        /// </summary>
        [System.Diagnostics.Conditional("DEV_BUILD")]
        private void SetupLogging()
        {
            OnCreate.SubscribeWithCancellation(
                _ => { },
                _logToken.Token);

            OnNewIntent.SubscribeWithCancellation(
                _ => { },
                _logToken.Token);
            
        }

        public override void Dispose()
        {
            _logToken.Cancel();
            OnNewIntent.Dispose();
            OnCreate.Dispose();
        }
    }
}
