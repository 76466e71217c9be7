/*
 * Connect behaviour with the same two operations as the connect flow; the registration facade
 * stores one for each authenticator type.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UserService.Connect
{
    public interface IConnectStrategy
    {
        Task Connect(IAuthenticator authenticator, CancellationToken cancellationToken);
        Task<ConnectEvaluationResult> EvaluateConnect(IAuthenticator authenticator, CancellationToken cancellationToken);
    }
}
