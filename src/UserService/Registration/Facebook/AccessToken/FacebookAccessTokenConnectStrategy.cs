/*
 * Connect strategy for Facebook access tokens. It overrides the two hooks of ConnectStrategyBase
 * and hands the authorization facade to the base. Each hook forwards to
 * IFacebookUserRegistrationService with the configured application name, the session token and the
 * authenticator's token. Evaluation turns the service reply into a ConnectEvaluationResult.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.Authorization;
using UserService.Connect;
using UserService.Registration.Facebook.HttpClient;

namespace UserService.Registration.Facebook.AccessToken
{
    public class FacebookAccessTokenConnectStrategy : ConnectStrategyBase
    {
        private readonly IFacebookUserRegistrationService _registrationService;
        private readonly FacebookRegistrationModuleConfig _config;

        public FacebookAccessTokenConnectStrategy(IFacebookUserRegistrationService registrationService,
            IAuthorizationFacade authorizationFacade, FacebookRegistrationModuleConfig config) : base(authorizationFacade)
        {
            _registrationService = registrationService;
            _config = config;
        }

        /// <summary>
        /// Returns the service task without awaiting it; connect yields no value, so there is
        /// nothing to map.
        /// </summary>
        protected override Task DoConnect(string sessionToken, IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            return _registrationService.AccessTokenConnect(_config.ApplicationName, sessionToken, authenticator.Token, cancellationToken);
        }

        protected override async Task<ConnectEvaluationResult> DoEvaluate(string sessionToken, IAuthenticator authenticator,
            CancellationToken cancellationToken)
        {
            var connectEvaluationResponse = await _registrationService
                .AccessTokenConnectEvaluation(_config.ApplicationName, sessionToken, authenticator.Token, cancellationToken)
                .ConfigureAwait(false);
            // Copies the reply's connectAvailable and connectType fields, in that order, into the
            // result.
            return new ConnectEvaluationResult(connectEvaluationResponse.connectAvailable, connectEvaluationResponse.connectType);
        }
    }
}
