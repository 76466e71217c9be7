/*
 * Asynchronously records a login for installation tracking; cancellable.
 */
using System.Threading;
using System.Threading.Tasks;

namespace UserService.InstallationTracking
{
    public interface ITrackLoginStrategy
    {
        Task TrackLogin(CancellationToken cancellationToken);
    }
}
