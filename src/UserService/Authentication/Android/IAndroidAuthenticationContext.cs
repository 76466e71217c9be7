/*
 * Android context view adding read-only access to three device identifiers.
 */
namespace UserService.Authentication.Android
{
    public interface IAndroidAuthenticationContext : IAuthenticationContext
    {
        string AndroidId { get; }
        string Imei { get; }
        string SerialNumber { get; }
    }
}
