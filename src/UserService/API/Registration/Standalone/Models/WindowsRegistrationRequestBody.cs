/*
 * Windows registration body, built by RegistrationWindowsAsync and posted as JSON.
 */
namespace UserService.API.Registration.Standalone.Models
{
    internal class WindowsRegistrationRequestBody
    {
        public string clientTypeName;
        public string udid;
        public string guid;
		public string idForAdvertiser;
    }
}
