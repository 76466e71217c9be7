/*
 * Connect operations for the authenticator of the account being connected: evaluating the outcome,
 * or performing the connection, both cancellable.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UserService.Connect
{
    public interface IConnectFlow
    {
        Task Connect(IAuthenticator authenticator, CancellationToken cancellationToken);
        Task<ConnectEvaluationResult> EvaluateConnect(IAuthenticator authenticator, CancellationToken cancellationToken);
    }
}
