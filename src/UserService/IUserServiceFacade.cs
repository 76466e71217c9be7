/*
 * Entry point for user account operations: logging in with an authenticator, which reports success
 * as a bool; relogging in without one; and fetching user info. It also evaluates and performs a
 * connection with another account's authenticator, connects an external ID and deletes an account.
 * Every operation is asynchronous and takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.API.Login.Models;

namespace UserService
{
    public interface IUserServiceFacade
    {
        Task<bool> Login(IAuthenticator authenticator, CancellationToken cancellationToken);
        Task ReloginAsync(CancellationToken cancellationToken);
        Task<UserResponse> GetUserInfoAsync(CancellationToken cancellationToken);
        Task<ConnectEvaluationResult> EvaluateConnect(IAuthenticator connectingAccountAuthenticator, CancellationToken cancellationToken);
        Task Connect(IAuthenticator connectingAccountAuthenticator, CancellationToken cancellationToken);
        Task ConnectExternalUser(string externalId, CancellationToken cancellationToken);
        Task DeleteAccount(IAuthenticator deletingAccountAuthenticator, CancellationToken cancellationToken);
    }
}
