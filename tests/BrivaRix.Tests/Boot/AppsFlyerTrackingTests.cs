using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Com.Appsflyer;
using Slots.Android;
using Slots.Android.Google.AppsFlyer;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.Analytics.EventStreaming.Events;
using Slots.Common.Analytics.EventStreaming.Loading;
using Slots.Common.Config;
using Slots.Common.DeviceInfo;
using Xunit;

namespace BrivaRix.Tests.Boot
{
    public class AppsFlyerTrackingTests
    {
        private sealed class RecordingEventStream : IEventStream
        {
            public readonly List<EsEvent> Events = new List<EsEvent>();

            public void Write(EsEvent esEvent) => Events.Add(esEvent);
        }

        /// <summary>
        /// The install is tracked under the stored user guid with the settings' developer key and
        /// without the device ids; the device cannot reach AppsFlyer, so the failed conversion
        /// request is written to the event stream as a feature error.
        /// </summary>
        [Fact]
        public async Task InstallIsTrackedWithTheSettingsKeyAndAFailedConversionIsReported()
        {
            var activity = new Activity();
            var settings = new UserSettings(SettingsStorage.GetStorage(activity)) { Guid = "user-guid" };
            var config = new DynamicConfig(@"{ ""other"": { ""appsflyer_dev_key"": ""dev-key"" } }");
            var events = new RecordingEventStream();
            var service = new AppsFlyerGoogleService(activity, config, settings, new FeaturesErrorsEventStream(events), events,
                null, null, null, new LoadingFunnelIdProvider());

            await service.Initialize();

            var appsFlyer = AppsFlyerLib.Instance;
            Assert.Equal("user-guid", appsFlyer.CustomerUserId);
            Assert.Equal("dev-key", appsFlyer.DevKey);
            Assert.False(appsFlyer.CollectAndroidID);
            Assert.False(appsFlyer.CollectIMEI);
            var error = Assert.Single(events.Events);
            Assert.Equal("feature_error", error.Name);
            Assert.Contains(new KeyValuePair<string, string>("type", nameof(GameErrorsEventType.APPSFLYER_INITIALIZATION_FAILED)), error.Values);
        }
    }
}
