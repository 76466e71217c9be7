/*
 * Base for connect strategies that call the server with the current session token and retry once
 * after a 401. Subclasses implement DoConnect and DoEvaluate. This class fetches the token and, on
 * an ApiResponseException with status 401, checks for cancellation, forces a token refresh and
 * runs the same operation again with the new token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Melretix.Api.Exceptions;
using UserService.Authorization;

namespace UserService.Connect
{
	public abstract class ConnectStrategyBase : IConnectStrategy
	{
		private readonly IAuthorizationFacade _authorizationFacade;

		public ConnectStrategyBase(IAuthorizationFacade authorizationFacade)
		{
			_authorizationFacade = authorizationFacade;
		}

		public async Task Connect(IAuthenticator authenticator, CancellationToken cancellationToken)
		{
			var sessionToken = await _authorizationFacade.GetSessionTokenAsync().ConfigureAwait(false);
			try
			{
				await this.DoConnect(sessionToken, authenticator, cancellationToken).ConfigureAwait(false);
			}
			catch (ApiResponseException e) when (e.Response.StatusCode == 401)
			{
				// Stops before refreshing if the caller cancelled while the first attempt was
				// running.
				cancellationToken.ThrowIfCancellationRequested();
				sessionToken = await _authorizationFacade.RefreshSessionTokenAsync();
				// Exceptions from this retry leave the method, including a second 401; there is no
				// further attempt.
				await this.DoConnect(sessionToken, authenticator, cancellationToken);
			}
		}

		public async Task<ConnectEvaluationResult> EvaluateConnect(IAuthenticator authenticator, CancellationToken cancellationToken)
		{
			var sessionToken = await _authorizationFacade.GetSessionTokenAsync().ConfigureAwait(false);
			try
			{
				return await this.DoEvaluate(sessionToken, authenticator, cancellationToken).ConfigureAwait(false);
			}
			catch (ApiResponseException e) when (e.Response.StatusCode == 401)
			{
				cancellationToken.ThrowIfCancellationRequested();
				sessionToken = await _authorizationFacade.RefreshSessionTokenAsync();
				// Same single retry as in Connect, returning the evaluation result of the second
				// call.
				return await this.DoEvaluate(sessionToken, authenticator, cancellationToken);
			}
		}

		protected abstract Task DoConnect(string sessionToken, IAuthenticator authenticator, CancellationToken cancellationToken);

		protected abstract Task<ConnectEvaluationResult> DoEvaluate(string sessionToken, IAuthenticator authenticator, CancellationToken cancellationToken);
	}
}
