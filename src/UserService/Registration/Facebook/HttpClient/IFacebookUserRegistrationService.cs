/*
 * Contract for the Facebook user registration service with three operations, registration, connect
 * and connect evaluation. Each is offered for three credential kinds: access token, signed request
 * and OpenID token. FacebookUserRegistrationServiceApi implements it, and the access-token
 * strategies call only the three access-token methods.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.API.Registration.Models;
using UserService.Registration.Facebook.Models.Responses;

namespace UserService.Registration.Facebook.HttpClient
{
    public interface IFacebookUserRegistrationService
    {
        /// <summary>
        /// Registration takes no session token and returns the service's registration reply.
        /// </summary>
        Task<RegistrationResponse> AccessTokenRegistration(string applicationName, string facebookAccessToken,
            CancellationToken cancellationToken);

        Task<RegistrationResponse> SignedRequestRegistration(string applicationName, string facebookSignedRequest,
            CancellationToken cancellationToken);

        Task<RegistrationResponse> OpenIdTokenRegistration(string applicationName, string facebookOpenIdToken,
            CancellationToken cancellationToken);

        /// <summary>
        /// Connect calls need the caller's session token and complete without a value.
        /// </summary>
        Task AccessTokenConnect(string applicationName, string sessionToken, string facebookAccessToken,
            CancellationToken cancellationToken);

        Task SignedRequestConnect(string applicationName, string sessionToken, string facebookSignedRequest,
            CancellationToken cancellationToken);

        Task OpenIdTokenConnect(string applicationName, string sessionToken, string facebookOpenIdToken,
            CancellationToken cancellationToken);

        /// <summary>
        /// Evaluation also needs the session token and returns the reply holding connectAvailable
        /// and connectType.
        /// </summary>
        Task<ConnectEvaluationResponse> AccessTokenConnectEvaluation(string applicationName, string sessionToken,
            string facebookAccessToken, CancellationToken cancellationToken);

        Task<ConnectEvaluationResponse> SignedRequestConnectEvaluation(string applicationName, string sessionToken,
            string facebookSignedRequest, CancellationToken cancellationToken);

        Task<ConnectEvaluationResponse> OpenIdTokenConnectEvaluation(string applicationName, string sessionToken,
            string facebookOpenIdToken, CancellationToken cancellationToken);
    }
}
