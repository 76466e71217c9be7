/*
 * Contract for reporting a login to the tracking service, with one asynchronous method per client
 * platform; each takes that platform's request body and a cancellation token, and
 * InstallationTrackingServiceApi implements it.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.API.InstallationTrackingService.Models;

namespace UserService.API.InstallationTrackingService
{
    public interface IInstallationTrackingService
    {
        Task TrackIosLoginAsync(TrackIOSLoginRequestBody parameters, CancellationToken cancellationToken);
        Task TrackAndroidLoginAsync(TrackAndroidLoginRequestBody parameters, CancellationToken cancellationToken);
        Task TrackWindowsLoginAsync(TrackWindowsLoginRequestBody parameters, CancellationToken cancellationToken);
        Task TrackWebLoginAsync(TrackWebLoginRequestBody parameters, CancellationToken cancellationToken);
    }
}
