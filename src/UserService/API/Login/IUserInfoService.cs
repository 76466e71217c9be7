/*
 * Contract for fetching the current user's details; UserInfoServiceApi implements it.
 */
using System.Threading;
using System.Threading.Tasks;
using UserService.API.Login.Models;

namespace UserService.API.Login
{
    public interface IUserInfoService
    {
        Task<UserResponse> GetUserInfoAsync(CancellationToken cancellationToken);
    }
}
