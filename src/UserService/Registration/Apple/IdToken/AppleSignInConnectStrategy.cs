/*
 * Supplies Apple identity-token connect by filling in two hooks of ConnectStrategyBase. DoConnect
 * sends the authenticator's token with the session token to the connect endpoint. DoEvaluate asks
 * the evaluation endpoint whether a connect is possible. Both hooks take the application name from
 * the shared config, and the authorization facade is only passed on to the base class.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.Authorization;
using UserService.Connect;
using UserService.Registration.Apple.HttpClient;

namespace UserService.Registration.Apple.IdToken
{
    public class AppleSignInConnectStrategy : ConnectStrategyBase
    {
        private readonly IAppleUserRegistrationService _registrationService;
        private readonly AppleRegistrationModuleConfig _config;
        
        public AppleSignInConnectStrategy(IAppleUserRegistrationService registrationService, IAuthorizationFacade authorizationFacade, AppleRegistrationModuleConfig config) : base(
            authorizationFacade)
        {
            _registrationService = registrationService;
            _config = config;
        }

        protected override Task DoConnect(string sessionToken, IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            return _registrationService.IdTokenConnect(_config.ApplicationName, sessionToken, authenticator.Token, cancellationToken);
        }

        protected override async Task<ConnectEvaluationResult> DoEvaluate(string sessionToken, IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            var response = await _registrationService.IdTokenConnectEvaluation(_config.ApplicationName, sessionToken, authenticator.Token, cancellationToken);
            // Copies the two response fields into the result type the base class works with.
            return new ConnectEvaluationResult(response.connectAvailable, response.connectType);
        }
    }
}
