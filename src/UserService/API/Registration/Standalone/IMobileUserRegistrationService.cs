/*
 * Declares how Apple, Android and Windows clients register, each getting a RegistrationResponse,
 * and how their credentials are deleted. Each delete method takes the same device identifiers as
 * its matching registration method, plus a session token.
 */
namespace UserService.API.Registration.Standalone
{
    using System.Threading;
    using System.Threading.Tasks;
    using UserService.API.Registration.Models;

    /// <summary>
    /// Defines user registration methods
    /// </summary>
    public interface IMobileUserRegistrationService
    {
        Task<RegistrationResponse> RegistrationAppleAsync(string clientTypeName, string guid, string idForVendor, string idForAdvertiser, CancellationToken cancellationToken);
        Task<RegistrationResponse> RegistrationAndroidAsync(string clientTypeName, string guid, string androidId, string idForAdvertiser, CancellationToken cancellationToken);
        /// <summary>
        /// Unlike the Apple and Android methods, udid comes before guid here, so positional callers
        /// must keep this order.
        /// </summary>
        Task<RegistrationResponse> RegistrationWindowsAsync(string clientTypeName, string udid, string guid, string idForAdvertiser, CancellationToken cancellationToken);
        Task DeleteAppleCredentialAsync(string clientTypeName, string guid, string idForVendor, string idForAdvertiser, string sessionToken, CancellationToken cancellationToken);
        Task DeleteAndroidCredentialAsync(string clientTypeName, string guid, string androidId, string idForAdvertiser, string sessionToken, CancellationToken cancellationToken);
        /// <summary>
        /// The Windows delete keeps the same udid-before-guid order as RegistrationWindowsAsync.
        /// </summary>
        Task DeleteWindowsCredentialAsync(string clientTypeName, string udid, string guid, string idForAdvertiser, string sessionToken, CancellationToken cancellationToken);
    }
}
