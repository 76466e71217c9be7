/*
 * Asynchronous source of an authentication context, implemented by the base provider and by the
 * scheduler decorator.
 */
using System.Threading.Tasks;

namespace UserService.Authentication
{
    public interface IAuthenticationContextProvider<TAuthenticationContext> where TAuthenticationContext : class
    {
        Task<TAuthenticationContext> GetAuthenticationContext();
    }
}
