/*
 * Registers an authenticator asynchronously, returning the same RegistrationResult type as the
 * registration facade.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UserService.Login.LoginOverRegistration.Registration
{
    public interface IRegistrationStrategy
    {
        Task<RegistrationResult> Register(IAuthenticator authenticator, CancellationToken cancellationToken);
    }
}
