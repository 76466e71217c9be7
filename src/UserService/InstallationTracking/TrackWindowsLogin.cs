/*
 * Reports a Windows login to the installation tracking service. It waits for the Windows
 * authentication context, then builds the request with the ToTrackWindowsLoginRequestBody mapper.
 * The mapper uses that context, the client info, the client type from the authorization context,
 * and the local time with its offset. The request is sent with the caller's cancellation token.
 * Unlike the web variant, it awaits the send, so the method completes only after the tracking call
 * does.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ClientLibraries.Common.TimeZoneFormatter;
using UserService.API.InstallationTrackingService;
using UserService.API.InstallationTrackingService.Models;
using UserService.Authentication;
using UserService.Authentication.Windows;
using UserService.Authorization;
using UserService.Mappers;

namespace UserService.InstallationTracking
{
	public class TrackWindowsLogin : ITrackLoginStrategy
	{
		private readonly IInstallationTrackingService _installationTrackingService;
		private readonly IAuthorizationContextProvider _authorizationContextProvider;
		private readonly IAuthenticationContextProvider<IWindowsAuthenticationContext> _authenticationContextProvider;
		private readonly IClientInfo _clientInfo;
        private readonly ITimeZoneFormatter _timeZoneFormatter;
		
		public TrackWindowsLogin(IInstallationTrackingService installationTrackingService,
			IClientInfo clientInfo, IAuthorizationContextProvider authorizationContextProvider,
			IAuthenticationContextProvider<IWindowsAuthenticationContext> authenticationContextProvider, ITimeZoneFormatter timeZoneFormatter)
		{
			_installationTrackingService = installationTrackingService;
			_clientInfo = clientInfo;
			_authorizationContextProvider = authorizationContextProvider;
			_authenticationContextProvider = authenticationContextProvider;
            _timeZoneFormatter = timeZoneFormatter;
		}

		public async Task TrackLogin(CancellationToken cancellationToken)
		{
            // The authentication context is fetched without the cancellation token, so cancelling
            // only affects the final send.
            var authenticationContext = await _authenticationContextProvider.GetAuthenticationContext().ConfigureAwait(false);

            var requestData = authenticationContext.ToTrackWindowsLoginRequestBody(_clientInfo,
                _authorizationContextProvider.AuthorizationContext.ClientType, _timeZoneFormatter.GetLocalTimeWithOffset());
			
			await _installationTrackingService.TrackWindowsLoginAsync(requestData, cancellationToken).ConfigureAwait(false);
		}
	}
}
