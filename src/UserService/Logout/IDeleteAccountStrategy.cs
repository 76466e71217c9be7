/*
 * Deletes the account belonging to an authenticator; asynchronous and cancellable.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UserService.Logout
{
    public interface IDeleteAccountStrategy
    {
        Task Delete(IAuthenticator authenticator, CancellationToken cancellationToken);
    }
}
