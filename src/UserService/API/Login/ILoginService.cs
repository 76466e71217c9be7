/*
 * Contract for getting a session and refresh token pair, either from a login token or by
 * refreshing; client details are sent with the request, and LoginServiceApi implements it.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.API.Login.Models;

namespace UserService.API.Login
{
    public interface ILoginService
    {
        Task<LoginResponse> LoginAsync(string loginToken,
            ClientInformationRequestParameters clientInformation, CancellationToken cancellationToken);
        
        Task<LoginResponse> RefreshAsync(string refreshToken,
            ClientInformationRequestParameters clientInformation, CancellationToken cancellationToken);
    }
}
