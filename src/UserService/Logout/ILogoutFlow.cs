/*
 * Logs out the account of an authenticator; asynchronous and cancellable.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UserService.Logout
{
    public interface ILogoutFlow
    {
        Task Logout(IAuthenticator authenticator, CancellationToken cancellationToken);
    }
}
