/*
 * Stores registration, connect and delete-account strategies, each keyed by its TAuthenticator
 * type argument. It also exposes registration, connection, connect evaluation and account deletion
 * for a given authenticator.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.Connect;
using UserService.Logout;

namespace UserService.Login.LoginOverRegistration.Registration
{
    public interface IRegistrationFacade
    {
        /// <summary>
        /// The authenticator type is given only as a type argument, never as a value.
        /// </summary>
        void SetRegistrationStrategy<TAuthenticator>(IRegistrationStrategy strategy) where TAuthenticator : IAuthenticator;
        void SetConnectStrategy<TAuthenticator>(IConnectStrategy strategy) where TAuthenticator : IAuthenticator;
        void SetDeleteAccountStrategy<TAuthenticator>(IDeleteAccountStrategy strategy) where TAuthenticator : IAuthenticator;

        Task<RegistrationResult> Register(IAuthenticator authenticator, CancellationToken cancellationToken);
        Task Connect(IAuthenticator authenticator, CancellationToken cancellationToken);
        Task<ConnectEvaluationResult> EvaluateConnect(IAuthenticator authenticator, CancellationToken cancellationToken);
        Task DeleteAccount(IAuthenticator authenticator, CancellationToken cancellationToken);
    }
}
