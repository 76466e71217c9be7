/*
 * Fetches the current user's details with a GET to the login service's /me path and parses the
 * reply into UserResponse. The request has no body. This class keeps the base error mapping, so a
 * non-2xx reply with a readable error body throws a plain UserServiceApiException.
 */
using System.Threading.Tasks;
using GartaVan;
using GartaVan.Request;
using Telrania.Serialization;
using UserService.API.Login.Models;

namespace UserService.API.Login
{
    public class UserInfoServiceApi : UserServiceApiBase, IUserInfoService
    {
        public const string ServiceName = "login-service";

        public UserInfoServiceApi(string baseUrl, IHttpService httpService, IDtoFormatter jsonSerializer)
            : base(baseUrl, httpService, jsonSerializer)
        {
        }
        
        public async Task<UserResponse> GetUserInfoAsync(System.Threading.CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.Get, CompleteUrl($"/{ServiceName}/me"));
      
            var response = await HttpService.GetStringResponseAsync(request, cancellationToken).ConfigureAwait(false);


            return ValidateAndParseResponse<UserResponse>(response, nameof(GetUserInfoAsync));
        }
    }
}
