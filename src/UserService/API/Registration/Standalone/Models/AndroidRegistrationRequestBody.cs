/*
 * Android registration body, built by RegistrationAndroidAsync and posted as JSON.
 */
namespace UserService.API.Registration.Standalone.Models
{
    internal class AndroidRegistrationRequestBody
    {
        public string clientTypeName;
        public string guid;
        public string androidId;
		public string idForAdvertiser;
    }
}
