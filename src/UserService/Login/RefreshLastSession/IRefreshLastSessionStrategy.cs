/*
 * Refreshes the last session in two forms: one taking an authenticator, one taking only a
 * cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UserService.Login.RefreshLastSession
{
    public interface IRefreshLastSessionStrategy
    {
        Task Refresh(IAuthenticator authenticator, CancellationToken cancellationToken);
        Task RefreshAsync(CancellationToken cancellationToken);
    }
}
