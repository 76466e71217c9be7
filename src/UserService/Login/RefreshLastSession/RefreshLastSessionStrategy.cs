/*
 * Renews the session from the stored refresh token. Refresh first checks that the stored context
 * belongs to the given authenticator by comparing persistent hashes, then defers to RefreshAsync.
 * RefreshAsync validates the token locally, sends it with the client details to the login service
 * and replaces the context with the new tokens. Failures the login flow can recover from are
 * thrown as LoginFailedException; a banned user's exception is rethrown unchanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ClientLibraries.Common.Logger;
using ClientLibraries.Common.TimeZoneFormatter;
using UserService.API.Exceptions;
using UserService.API.Exceptions.Token;
using UserService.API.Login;
using UserService.API.Login.Models;
using UserService.Authorization;

namespace UserService.Login.RefreshLastSession
{
    public class RefreshLastSessionStrategy : IRefreshLastSessionStrategy
    {
        private readonly ILoginService _loginService;
        private readonly IClientInfo _clientInfo;
        private readonly ILogger _logger;
        private readonly ITimeZoneFormatter _timeZoneFormatter;
        private readonly IAuthorizationContextProvider _authorizationContextProvider;

        public RefreshLastSessionStrategy(
            ILoginService loginService,
            IClientInfo clientInfo,
            ILogger logger,
            ITimeZoneFormatter timeZoneFormatter,
            IAuthorizationContextProvider authorizationContextProvider)
        {
            _loginService = loginService;
            _clientInfo = clientInfo;
            _logger = logger;
            _timeZoneFormatter = timeZoneFormatter;
            _authorizationContextProvider = authorizationContextProvider;
        }

        public async Task Refresh(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            var authenticatorHash = authenticator.GetPersistentHash();

            // A mismatch means the stored session was made for another authenticator;
            // LoginFailedException lets the login flow fall back to registration.
            if (_authorizationContextProvider.AuthorizationContext.AuthenticatorHash != authenticatorHash)
                throw new LoginFailedException("Refresh_token corresponds to another user authenticator");

            await RefreshAsync(cancellationToken);
        }


        public async Task RefreshAsync(CancellationToken cancellationToken)
        {
            var authenticationContext = _authorizationContextProvider.AuthorizationContext;
            var refreshToken = authenticationContext.RefreshToken;

            // Covers both a missing token and a token without a value; the context is left as it
            // is.
            if (refreshToken?.Value == null)
            {
                throw new LoginFailedException("There is no RefreshToken found. Login required.");
            }

            // An invalid token is dropped with the whole context before throwing, so a later
            // relogin finds no token.
            if (!refreshToken.IsValid)
            {
                _authorizationContextProvider.RemoveContext();
                _logger.Log(LogLevel.Debug, "RefreshToken is expired and removed from storage");

                throw new LoginFailedException($"Refresh token '{refreshToken.Value}' is expired. Login required.");
            }

            LoginResponse loginResult;

            try
            {
                // The client type is taken from the stored context, since no authenticator is
                // available on this path.
                var parameters = new ClientInformationRequestParameters
                {
                    clientVersion = _clientInfo.ClientVersion,
                    clientType = authenticationContext.ClientType,
                    timeZone = _timeZoneFormatter.GetTimeZone(),
                    clientLanguage = _clientInfo.ClientLanguage,
                    containerType = _clientInfo.ContainerType,
                    marketType = _clientInfo.MarketType,
                    platformType = _clientInfo.PlatformType,
                };

                loginResult = await _loginService.RefreshAsync(refreshToken.Value, parameters, cancellationToken);
            }
            catch (TokenException e)
            {
                // Any token error from the backend also clears the context, so the rejected token
                // is not sent again.
                _authorizationContextProvider.RemoveContext();
                _logger.Log(LogLevel.Debug, "Invalid refresh_token removed from storage");

                throw new LoginFailedException("Refresh_token " + refreshToken.Value + " validation on backend failed",
                    e);
            }
            catch (UserIsBannedException)
            {
                // The context is cleared, but the exception is rethrown as-is; not being
                // LoginFailedException, it stops the login flow from trying registration.
                _authorizationContextProvider.RemoveContext();
                _logger.Log(LogLevel.Debug, "User is banned, refresh_token removed from storage");

                throw;
            }

            // Keeps the stored authenticator hash and client type and swaps in the new session and
            // refresh tokens.
            _authorizationContextProvider.CreateContext(authenticationContext.AuthenticatorHash,
                authenticationContext.ClientType, loginResult.SessionToken, loginResult.RefreshToken);
        }
    }
}
