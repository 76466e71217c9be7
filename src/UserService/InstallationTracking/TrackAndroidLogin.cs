/*
 * Sends a login-tracking request for an Android device. TrackLogin awaits the Android
 * authentication context, then maps it into a request body together with the shared client info,
 * the client type of the current authorization context and the local time with offset. It then
 * posts that body to the installation tracking service. The login flow starts this only after a
 * session exists, and the ClientType read depends on that.
 */
using System.Threading;
using System.Threading.Tasks;
using ClientLibraries.Common.TimeZoneFormatter;
using UserService.API.InstallationTrackingService;
using UserService.Authentication;
using UserService.Authentication.Android;
using UserService.Authorization;
using UserService.Mappers;

namespace UserService.InstallationTracking
{
    public class TrackAndroidLogin : ITrackLoginStrategy
    {
        private readonly IInstallationTrackingService _installationTrackingService;
        private readonly IAuthorizationContextProvider _authorizationContextProvider;
        private readonly IAuthenticationContextProvider<IAndroidAuthenticationContext> _authenticationContextProvider;
        private readonly IClientInfo _clientInfo;
        private readonly ITimeZoneFormatter _timeZoneFormatter;

        public TrackAndroidLogin(IInstallationTrackingService installationTrackingService,
            IClientInfo clientInfo,
            IAuthorizationContextProvider authorizationContextProvider,
            IAuthenticationContextProvider<IAndroidAuthenticationContext> authenticationContextProvider,
            ITimeZoneFormatter timeZoneFormatter)
        {
            _installationTrackingService = installationTrackingService;
            _clientInfo = clientInfo;
            _authorizationContextProvider = authorizationContextProvider;
            _authenticationContextProvider = authenticationContextProvider;
            _timeZoneFormatter = timeZoneFormatter;
        }

        public async Task TrackLogin(CancellationToken cancellationToken)
        {
            // ConfigureAwait(false) lets the rest of the method run without returning to the
            // caller's synchronization context.
            var authenticationContext =
                await _authenticationContextProvider.GetAuthenticationContext().ConfigureAwait(false);
            var trackLoginRequestBody =
                authenticationContext.ToTrackAndroidLoginRequestBody(
                    _clientInfo,
                    _authorizationContextProvider.AuthorizationContext.ClientType,
                    _timeZoneFormatter.GetLocalTimeWithOffset());

            // The cancellation token reaches only this service call; fetching the context above
            // cannot be cancelled through it.
            await _installationTrackingService.TrackAndroidLoginAsync(trackLoginRequestBody, cancellationToken)
                .ConfigureAwait(false);
        }
    }
}
