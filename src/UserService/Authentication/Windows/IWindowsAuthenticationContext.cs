/*
 * Windows context view adding read-only access to the Udid value.
 */
namespace UserService.Authentication.Windows
{
    public interface IWindowsAuthenticationContext : IAuthenticationContext
    {
        string Udid { get; }
    }
}
