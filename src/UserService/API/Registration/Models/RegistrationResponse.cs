/*
 * Registration result: a login token and a first-registration flag.
 */
namespace UserService.API.Registration.Models
{
    public class RegistrationResponse
    {
        public string loginToken;
        public bool firstRegistration;
    }
}
