/*
 * Apple registration body, built by RegistrationAppleAsync and posted as JSON.
 */
namespace UserService.API.Registration.Standalone.Models
{
    internal class AppleUserRegistrationRequestBody
    {
        public string clientTypeName;
        public string guid;
        public string idForVendor;
		public string idForAdvertiser;
    }
}
