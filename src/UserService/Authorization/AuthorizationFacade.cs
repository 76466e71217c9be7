/*
 * Hands out session token strings to logged-in callers. It returns a valid cached token directly;
 * otherwise it starts or joins a refresh through the last-session strategy, and concurrent callers
 * share that refresh task until it finishes.
 */
using System;
using System.Threading.Tasks;
using UserService.Login;
using UserService.Login.RefreshLastSession;

namespace UserService.Authorization
{
	public class AuthorizationFacade : IAuthorizationFacade
	{
		private readonly IAuthorizationContextProvider _contextProvider;
		private readonly IRefreshLastSessionStrategy _refreshLastSessionStrategy;

		/// <summary>
		/// Refresh in progress, or null; WrapRefresh resets it when the refresh ends, whether it
		/// succeeded or failed.
		/// </summary>
		private Task<string> _refreshTokenTask;

		public AuthorizationFacade(IAuthorizationContextProvider contextProvider,
			IRefreshLastSessionStrategy refreshLastSessionStrategy)
		{
			_contextProvider = contextProvider;
			_refreshLastSessionStrategy = refreshLastSessionStrategy;
		}

		public Task<string> GetSessionTokenAsync()
		{
			this.VerifyAuthenticated();
			return _refreshTokenTask ?? this.CurrentToken();
		}

		public Task<string> RefreshSessionTokenAsync()
		{
			this.VerifyAuthenticated();
			if (_refreshTokenTask != null)
				return _refreshTokenTask;

			// The local copy is returned because a refresh that completes synchronously lets
			// WrapRefresh reset the field to null before this line returns.
			var refreshTask = _refreshTokenTask = this.RefreshTokenInternalAsync();
			this.WrapRefresh();
			return refreshTask;
		}

		private async Task<string> CurrentToken()
		{
			var currentToken = _contextProvider.AuthorizationContext.SessionToken;
			if (currentToken?.IsValid == true)
				return currentToken.Value;
			return await this.RefreshSessionTokenAsync();
		}

		private void VerifyAuthenticated()
		{
			if (!_contextProvider.IsLoggedIn())
				throw new InvalidOperationException("Authentication is required.");
		}

		private async Task<string> RefreshTokenInternalAsync()
		{
			// LoginFailedException is turned into UnauthorizedException so callers know a new
			// login is needed.
			try
			{
				// Refresh authentication context
				await _refreshLastSessionStrategy.RefreshAsync(default).ConfigureAwait(false);
				return _contextProvider.AuthorizationContext.SessionToken?.Value;
			}
			catch (LoginFailedException)
			{
				throw new UnauthorizedException("Refresh session token is unavailable. Please authenticate again.");
			}
		}

		private async void WrapRefresh()
		{
			try
			{
				// Share the running refresh with concurrent callers and forget it once it completes
				await _refreshTokenTask.ConfigureAwait(false);
			}
			catch
			{
			}
			finally
			{
				_refreshTokenTask = null;
			}
		}
	}
}
