/*
 * Token pair returned by LoginAsync and RefreshAsync, each with its expiry.
 */
namespace UserService.API.Login.Models
{
    public class LoginResponse
    {
        public Token SessionToken;
        public Token RefreshToken;
    }
}
