/*
 * Declares the three Apple identity-token calls that the strategies depend on. Registration
 * returns a login token and a first-registration flag, connect sends the token with a session
 * token, and evaluation reports whether a connect is available and of which type.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.API.Registration.Models;
using UserService.Registration.Apple.Models.Response;

namespace UserService.Registration.Apple.HttpClient
{
    public interface IAppleUserRegistrationService
    {
        Task<RegistrationResponse> IdTokenRegistration(string applicationName, string idToken, CancellationToken cancellationToken);
        Task IdTokenConnect(string applicationName, string sessionToken, string idToken, CancellationToken cancellationToken);
        Task<ConnectEvaluationResponse> IdTokenConnectEvaluation(string applicationName, string sessionToken, string IdToken, CancellationToken cancellationToken);
    }
}
