/*
 * Holds the application name that the Apple strategies place into each request path.
 */
namespace UserService.Registration.Apple
{
    public class AppleRegistrationModuleConfig
    {
        public string ApplicationName { get; set; }
    }
}
