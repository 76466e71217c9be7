/*
 * Reports a web login to the installation tracking service, sending the client's link URL and the
 * client type from the authorization context.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.API.InstallationTrackingService;
using UserService.API.InstallationTrackingService.Models;
using UserService.Authorization;

namespace UserService.InstallationTracking
{
	public class TrackWebLogin : ITrackLoginStrategy
	{
		private readonly IInstallationTrackingService _installationTrackingService;
		private readonly IClientInfo _clientInfo;
		private readonly IAuthorizationContextProvider _authorizationContextProvider;

		public TrackWebLogin(IInstallationTrackingService installationTrackingService,
			IClientInfo clientInfo, IAuthorizationContextProvider authorizationContextProvider)
		{
			_installationTrackingService = installationTrackingService;
			_clientInfo = clientInfo;
			_authorizationContextProvider = authorizationContextProvider;
		}

		public Task TrackLogin(CancellationToken cancellationToken)
		{
			// With AuthorizationContextProvider, reading AuthorizationContext may load it from
			// storage; if nothing was stored, the fresh context gives a null ClientType.
			var requestData = new TrackWebLoginRequestBody
			{
				link = _clientInfo.Link.Url,
				clientType = _authorizationContextProvider.AuthorizationContext.ClientType
			};

			// The tracking task is returned unawaited, so its failures surface to whoever awaits
			// TrackLogin.
			return _installationTrackingService.TrackWebLoginAsync(requestData, cancellationToken);
		}
	}
}
