/*
 * iOS context view adding read-only access to the vendor identifier.
 */
namespace UserService.Authentication.Ios
{
    public interface IIosAuthenticationContext : IAuthenticationContext
    {
        string IdForVendor { get; }
    }
}
