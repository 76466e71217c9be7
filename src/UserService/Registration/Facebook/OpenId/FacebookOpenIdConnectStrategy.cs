/*
 * Connects a session to an OpenID token by overriding ConnectStrategyBase's DoConnect and
 * DoEvaluate. Each override forwards the configured application name, the session token and
 * authenticator.Token to the matching IFacebookUserRegistrationService call. The authorization
 * facade goes only to the base constructor, and this class keeps no state beyond its two injected
 * references.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.Authenticators;
using UserService.Authorization;
using UserService.Connect;
using UserService.Registration.Facebook.HttpClient;

namespace UserService.Registration.Facebook.OpenId
{
    public class FacebookOpenIdConnectStrategy : ConnectStrategyBase
    {
        private readonly IFacebookUserRegistrationService _registrationService;
        private readonly FacebookRegistrationModuleConfig _config;

        public FacebookOpenIdConnectStrategy(IFacebookUserRegistrationService registrationService,
                                             IAuthorizationFacade authorizationFacade,
                                             FacebookRegistrationModuleConfig config) : base(authorizationFacade)
        {
            _registrationService = registrationService;
            _config = config;
        }

        /// <summary>
        /// Returns the service task directly without awaiting it, so any failure surfaces only when
        /// the caller awaits the returned task.
        /// </summary>
        protected override Task DoConnect(string sessionToken, IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            return _registrationService.OpenIdTokenConnect(
                _config.ApplicationName,
                sessionToken,
                authenticator.Token,
                cancellationToken
            );
        }

        protected override async Task<ConnectEvaluationResult> DoEvaluate(string sessionToken, IAuthenticator authenticator, CancellationToken cancellationToken)
        {
            // ConfigureAwait(false) lets the continuation resume without the captured
            // synchronization context.
            var response = await _registrationService.OpenIdTokenConnectEvaluation(
                _config.ApplicationName,
                sessionToken,
                authenticator.Token,
                cancellationToken
            ).ConfigureAwait(false);

            // Maps the response's connectAvailable and connectType fields one-to-one into a
            // ConnectEvaluationResult.
            return new ConnectEvaluationResult(response.connectAvailable, response.connectType);
        }
    }
}
