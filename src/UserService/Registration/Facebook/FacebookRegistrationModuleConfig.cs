/*
 * Holds the application name that the Facebook strategies put into service URL paths.
 */
namespace UserService.Registration.Facebook
{
    public class FacebookRegistrationModuleConfig
    {
        public string ApplicationName { get; set; }
    }
}
