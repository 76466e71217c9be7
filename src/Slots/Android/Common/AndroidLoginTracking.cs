/*
 * Builds one Android login-tracking event from an authentication state and three caller-supplied
 * link values, then writes it to the event stream. The remaining fields come from the shared
 * base-parameter object and the device-info service, which the constructor receives and keeps for
 * every later call.
 */
using System.Globalization;
using Android.OS;
using Slots.Common.Analytics.EventStreaming;
using Slots.Common.Analytics.EventStreaming.Events;
using Slots.Common.Authentication.Flow;
using Slots.Common.DeviceInfo;

namespace Slots.Android.Common
{
    public class AndroidLoginTracking : IPlatformLoginTracking
    {
        private readonly IEventStream _eventStream;
        private readonly LoginTrackingBaseParams _loginTrackingBaseParams;
        private readonly ILantavexDeviceInfo _deviceInfo;

        public AndroidLoginTracking(IEventStream eventStream, LoginTrackingBaseParams loginTrackingBaseParams, ILantavexDeviceInfo deviceInfo)
        {
            _eventStream = eventStream;
            _loginTrackingBaseParams = loginTrackingBaseParams;
            _deviceInfo = deviceInfo;
        }

        public void LoginTracking(AuthenticationState state, string funnelId, string linkType, string url)
        {
            // The credential type and value are derived from the authentication state by the
            // base-parameter object. Apart from the three arguments, they are the only values that
            // depend on what the caller passes.
            var credentialParams = _loginTrackingBaseParams.GetCredentialParams(state);

            // Arguments are positional, so their order must match the factory's parameter list.
            // The two elapsed values are formatted with the invariant culture so their text, such
            // as the decimal separator, does not change with the device locale.
            var androidLoginTracking = EsEvents.LoginTrackingAndroid(
                funnelId,
                linkType,
                url,
                credentialParams.CredentialType,
                credentialParams.CredentialValue,
                _loginTrackingBaseParams.Carrier,
                _loginTrackingBaseParams.UserAgent,
                _loginTrackingBaseParams.AppFlyerId,
                _deviceInfo.DeviceUniqueIdentifier,
                _deviceInfo.GetAdvertisingId(),
                Build.Serial,
                _loginTrackingBaseParams.ReloadElapsed.ToString(CultureInfo.InvariantCulture),
                _loginTrackingBaseParams.ResumeElapsed.ToString(CultureInfo.InvariantCulture));

            // Each call writes exactly one event at once; nothing is buffered or deduplicated
            // here.
            _eventStream.Write(androidLoginTracking);
        }
    }
}
