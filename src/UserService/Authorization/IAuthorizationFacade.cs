/*
 * Supplies the session token; the HTTP decorator asks for a refreshed one after a 401.
 */
using System.Threading.Tasks;

namespace UserService.Authorization
{
    public interface IAuthorizationFacade
    {
        Task<string> GetSessionTokenAsync();
        Task<string> RefreshSessionTokenAsync();
    }
}
