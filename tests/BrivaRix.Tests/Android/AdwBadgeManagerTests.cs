/*
 * Checks that the badge manager delivers the count as a broadcast. A receiver registered on a bare
 * Application for the launcher counter action captures the intent, and its COUNT and CNAME extras
 * must hold the count and the component's class name. With no receiver registered, the manager
 * reports false.
 */
using Android.App;
using Android.Content;
using Slots.Android.Common.Badges.Managers;
using Xunit;

namespace BrivaRix.Tests.Android
{
    public class AdwBadgeManagerTests
    {
        private sealed class Launcher : BroadcastReceiver
        {
            /// <summary>
            /// Holds the last intent passed to OnReceive. It stays null if no broadcast arrives,
            /// and then the extras asserts throw a NullReferenceException.
            /// </summary>
            public Intent Received;

            public override void OnReceive(Context context, Intent intent) => Received = intent;
        }

        [Fact]
        public async System.Threading.Tasks.Task SendsTheCountToAListeningLauncher()
        {
            var context = new Application();
            var launcher = new Launcher();
            context.RegisterReceiver(launcher, new IntentFilter("org.adw.launcher.counter.SEND"));
            try
            {
                var set = await new AdwBadgeManager().SetBadgeCount(context, new ComponentName("com.example", "com.example.Main"), 4);

                Assert.True(set);
                Assert.Equal(4, launcher.Received.GetIntExtra("COUNT", 0));
                Assert.Equal("com.example.Main", launcher.Received.GetStringExtra("CNAME"));
            }
            finally
            {
                // The receiver is unregistered in finally, so it is removed even when an assert
                // fails.
                context.UnregisterReceiver(launcher);
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task SetsNothingWhereNoLauncherListens()
        {
            var set = await new AdwBadgeManager().SetBadgeCount(new Application(), new ComponentName("com.example", "com.example.Main"), 4);

            Assert.False(set);
        }
    }
}
