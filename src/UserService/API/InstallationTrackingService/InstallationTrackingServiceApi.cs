/*
 * Sends login-tracking events to the tracking service. Each public method supplies only its
 * platform path and body, and TrackLoginAsync does the shared work: it serializes the body with
 * the inherited DtoFormatter, POSTs it as JSON through HttpService, and checks the status with
 * ValidateResponse from UserServiceApiBase. Nothing is returned on success. Because this class
 * keeps the base error mapping, any non-2xx reply with a readable error body ends as a plain
 * UserServiceApiException.
 */
using System.Threading;
using System.Threading.Tasks;
using GartaVan;
using GartaVan.Request;
using Telrania.Serialization;
using UserService.API.InstallationTrackingService.Models;

namespace UserService.API.InstallationTrackingService
{
    public class InstallationTrackingServiceApi : UserServiceApiBase, IInstallationTrackingService
    {
        public const string ServiceName = "installation-tracking-service";

        public InstallationTrackingServiceApi(string baseUrl, IHttpService httpService, IDtoFormatter jsonSerializer)
            : base(baseUrl, httpService, jsonSerializer)
        {
        }
        
        public async Task TrackIosLoginAsync(TrackIOSLoginRequestBody parameters, CancellationToken cancellationToken)
        {
            await TrackLoginAsync("/login-tracking-service/public/v2/track/ios", 
                parameters, cancellationToken).ConfigureAwait(false);
        }

        public async Task TrackAndroidLoginAsync(TrackAndroidLoginRequestBody parameters, CancellationToken cancellationToken)
        {
            await TrackLoginAsync("/login-tracking-service/public/v2/track/android",
                parameters, cancellationToken).ConfigureAwait(false);
        }

        public async Task TrackWindowsLoginAsync(TrackWindowsLoginRequestBody parameters, CancellationToken cancellationToken)
        {
            await TrackLoginAsync("/login-tracking-service/public/v2/track/windows",
                parameters, cancellationToken).ConfigureAwait(false);
        }

        public async Task TrackWebLoginAsync(TrackWebLoginRequestBody parameters, CancellationToken cancellationToken)
        {
            await TrackLoginAsync("/login-tracking-service/public/v2/track/web",
                parameters, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The body is taken as object so that one helper serves all four body types; the URL goes
        /// through CompleteUrl before it is sent.
        /// </summary>
        private async Task TrackLoginAsync(string url, object requestBody, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.Post, CompleteUrl(url))
                .WithJsonContent(DtoFormatter.Serialize(requestBody));

            var response = await HttpService.GetStringResponseAsync(request, cancellationToken).ConfigureAwait(false);

            // Every platform passes the same method name, so an exception raised here does not say
            // which platform path failed.
            ValidateResponse(response, "TrackLogin");
        }
    }
}
