/*
 * Asynchronous source of the value stored as IdForAdvertiser in each context.
 */
using System.Threading.Tasks;

namespace UserService.Authentication
{
    public interface IAdvertisingIdProvider
    {
        Task<string> GetAdvertisingId();
    }
}
