/*
 * Current user's details, parsed from the login service's /me reply.
 */
namespace UserService.API.Login.Models
{
    public class UserResponse
    {
        public string userId;
        public string sessionId;
        public string credentialType;
        public string credentialValue;
        public string[] activeCredentialTypes;
    }
}
