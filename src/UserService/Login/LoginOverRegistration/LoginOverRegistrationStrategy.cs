/*
 * Logs in by first registering the authenticator to get a login token, then exchanging that token
 * plus the client's details for session and refresh tokens. It stores those tokens with the
 * authenticator's persistent hash as the new authorization context. A later refresh compares
 * against that stored hash. The return value says whether the registration was the first.
 */
using System.Threading;
using System.Threading.Tasks;
using ClientLibraries.Common.Logger;
using ClientLibraries.Common.TimeZoneFormatter;
using UserService.API.Exceptions;
using UserService.API.Exceptions.Token;
using UserService.API.Login;
using UserService.API.Login.Models;
using UserService.Authorization;
using UserService.Login.LoginOverRegistration.Registration;

namespace UserService.Login.LoginOverRegistration
{
    public class LoginOverRegistrationStrategy : ILoginOverRegistrationStrategy
    {
        private readonly ILoginService _loginService;
        private readonly IRegistrationFacade _registrationFacade;
        private readonly IClientInfo _clientInfo;
        private readonly ILogger _logger;
        private readonly ITimeZoneFormatter _timeZoneFormatter;
        private readonly IAuthorizationContextProvider _authorizationContextProvider;

        public LoginOverRegistrationStrategy(
            ILoginService loginService,
            IRegistrationFacade registrationFacade,
            IClientInfo clientInfo,
            ILogger logger,
            ITimeZoneFormatter timeZoneFormatter,
            IAuthorizationContextProvider authorizationContextProvider)
        {
            _loginService = loginService;
            _registrationFacade = registrationFacade;
            _clientInfo = clientInfo;
            _logger = logger;
            _timeZoneFormatter = timeZoneFormatter;
            _authorizationContextProvider = authorizationContextProvider;
        }

        public async Task<bool> Login(IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            // Registration runs outside the try, so its failures propagate unwrapped; the facade
            // picks the registration strategy by the authenticator's exact runtime type.
            var registrationResult = await _registrationFacade.Register(authenticator, cancellationToken);
            LoginResponse loginResult;
            int authenticatorHash;

            try
            {
                // The client type comes from the authenticator itself, not from any stored
                // context.
                var parameters = new ClientInformationRequestParameters
                {
                    clientType = authenticator.ClientType,
                    clientVersion = _clientInfo.ClientVersion,
                    timeZone = _timeZoneFormatter.GetTimeZone(),
                    clientLanguage = _clientInfo.ClientLanguage,
                    containerType = _clientInfo.ContainerType,
                    marketType = _clientInfo.MarketType,
                    platformType = _clientInfo.PlatformType
                };

                loginResult = await _loginService.LoginAsync(registrationResult.LoginToken, parameters, cancellationToken);

            }
            catch (UnsupportedClientVersionException e)
            {
                // An unsupported version is logged and wrapped as LoginFailedException so the
                // login flow collects it; other exceptions from LoginAsync are not caught here.
                _logger.Log(LogLevel.Warn, "Unsupported client version: " + _clientInfo.ClientVersion);
                throw new LoginFailedException("Login over registration failed", e);
            }

            // Reached only after the backend accepted the login, so no context is created when
            // login fails.
            authenticatorHash = authenticator.GetPersistentHash();

            _authorizationContextProvider.CreateContext(
                authenticatorHash,
                authenticator.ClientType,
                loginResult.SessionToken,
                loginResult.RefreshToken);

            return registrationResult.IsFirstRegistration;
        }
    }
}
