/*
 * Links an external identity. ConnectAsync wraps the id in ConnectRequestParameters, POSTs it as
 * JSON to the service's public connect path, and only checks the status. Nothing is returned on
 * success, and since this class maps no error codes, a failure ends as a plain
 * UserServiceApiException.
 */
using System.Threading;
using System.Threading.Tasks;
using GartaVan;
using GartaVan.Request;
using Telrania.Serialization;

namespace UserService.API.Registration.External
{
    public class ExternalUserRegistrationApiService : UserServiceApiBase, IExternalUserRegistrationApiService
    {
        public const string ServiceName = "external-user-registration-service";

        public ExternalUserRegistrationApiService(string serviceUrl, IHttpService httpService, IDtoFormatter dtoFormatter) 
            : base(serviceUrl, httpService, dtoFormatter)
        {
        }
        
        public async Task ConnectAsync(string externalId, CancellationToken cancellationToken)
        {
            var request = new ConnectRequestParameters(externalId);
            
            var httpRequest = new HttpRequest(HttpMethod.Post, CompleteUrl($"/{ServiceName}/public/connect"))
                .WithJsonContent(DtoFormatter.Serialize(request));
            
            var response = await HttpService.GetStringResponseAsync(httpRequest, cancellationToken).ConfigureAwait(false);

            ValidateResponse(response, nameof(ConnectAsync));
        }
    }
}
