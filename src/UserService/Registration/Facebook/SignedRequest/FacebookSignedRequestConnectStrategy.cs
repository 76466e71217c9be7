/*
 * Connect strategy for signed requests that overrides ConnectStrategyBase's DoConnect and
 * DoEvaluate to call SignedRequestConnect and SignedRequestConnectEvaluation on
 * IFacebookUserRegistrationService. Both calls pass the configured application name, the session
 * token, authenticator.Token and the cancellation token, in that order. The authorization facade
 * is handed only to the base constructor.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.Authenticators;
using UserService.Authorization;
using UserService.Connect;
using UserService.Registration.Facebook.HttpClient;

namespace UserService.Registration.Facebook.SignedRequest
{
    public class FacebookSignedRequestConnectStrategy : ConnectStrategyBase
    {
        private readonly IFacebookUserRegistrationService _registrationService;
        private readonly FacebookRegistrationModuleConfig _config;

        public FacebookSignedRequestConnectStrategy(IFacebookUserRegistrationService registrationService,
                                                IAuthorizationFacade authorizationFacade,
                                                FacebookRegistrationModuleConfig config) : base(authorizationFacade)
        {
            _registrationService = registrationService;
            _config = config;
        }

        /// <summary>
        /// Returns the service task unawaited, so errors surface to whoever awaits the result.
        /// </summary>
        protected override Task DoConnect(string sessionToken, IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            return _registrationService.SignedRequestConnect(
                _config.ApplicationName,
                sessionToken,
                authenticator.Token,
                cancellationToken
            );
        }

        protected override async Task<ConnectEvaluationResult> DoEvaluate(string sessionToken, IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            // Awaited without ConfigureAwait, so the continuation may resume on the caller's
            // synchronization context.
            var response = await _registrationService.SignedRequestConnectEvaluation(
                _config.ApplicationName,
                sessionToken,
                authenticator.Token,
                cancellationToken
            );
            // Maps connectAvailable and connectType one-to-one into the evaluation result.
            return new ConnectEvaluationResult(response.connectAvailable, response.connectType);
        }
    }
}
