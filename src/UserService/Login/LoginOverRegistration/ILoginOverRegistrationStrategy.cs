/*
 * Login performed through registration, reporting success as a bool.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UserService.Login.LoginOverRegistration
{
    public interface ILoginOverRegistrationStrategy
    {
        Task<bool> Login(IAuthenticator authenticator, CancellationToken cancellationToken);
    }
}
