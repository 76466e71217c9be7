/*
 * Login with an authenticator, reporting success as a bool, plus a relogin that takes no
 * authenticator.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UserService.Login
{
    public interface ILoginFlow
    {
        Task<bool> Login(IAuthenticator authenticator, CancellationToken cancellationToken);
        Task ReloginAsync(CancellationToken cancellationToken);
    }
}
