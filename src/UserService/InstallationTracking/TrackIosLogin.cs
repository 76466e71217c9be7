/*
 * Sends a login-tracking request for an iOS device. TrackLogin gets the iOS authentication context
 * and builds the body from the shared client info, the stored client type and the current local
 * time with offset. The body also carries the MAC address taken from client info, and is posted
 * through the installation tracking service. Exceptions from any step fault the returned task,
 * which the login flow reports to its observer.
 */
using System.Threading;
using System.Threading.Tasks;
using ClientLibraries.Common.TimeZoneFormatter;
using UserService.API.InstallationTrackingService;
using UserService.Authentication;
using UserService.Authentication.Ios;
using UserService.Authorization;
using UserService.Mappers;

namespace UserService.InstallationTracking
{
    public class TrackIosLogin : ITrackLoginStrategy
    {
        private readonly IInstallationTrackingService _installationTrackingService;
        private readonly IAuthorizationContextProvider _authorizationContextProvider;
        private readonly IAuthenticationContextProvider<IIosAuthenticationContext> _iosAuthenticationContextProvider;
        private readonly IClientInfo _clientInfo;
        private readonly ITimeZoneFormatter _timeZoneFormatter;

        public TrackIosLogin(IInstallationTrackingService installationTrackingService,
            IClientInfo clientInfo,
            IAuthorizationContextProvider authorizationContextProvider,
            IAuthenticationContextProvider<IIosAuthenticationContext> iosAuthenticationContextProvider,
            ITimeZoneFormatter timeZoneFormatter)
        {
            _installationTrackingService = installationTrackingService;
            _clientInfo = clientInfo;
            _authorizationContextProvider = authorizationContextProvider;
            _iosAuthenticationContextProvider = iosAuthenticationContextProvider;
            _timeZoneFormatter = timeZoneFormatter;
        }

        public async Task TrackLogin(CancellationToken cancellationToken)
        {
            var authenticationContext = await _iosAuthenticationContextProvider.GetAuthenticationContext().ConfigureAwait(false);
            // The time string is produced at the moment of the call, after the context has been
            // fetched.
            var trackLoginRequestBody =
                authenticationContext.ToTrackIosLoginRequestBody(
                    _clientInfo,
                    _authorizationContextProvider.AuthorizationContext.ClientType,
                    _timeZoneFormatter.GetLocalTimeWithOffset());

            // Only this call receives the cancellation token.
            await _installationTrackingService.TrackIosLoginAsync(trackLoginRequestBody, cancellationToken).ConfigureAwait(false);
        }
    }
}
