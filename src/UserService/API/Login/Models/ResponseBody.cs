/*
 * Raw token strings parsed from a successful login or refresh reply.
 */
namespace UserService.API.Login.Models
{
    public class ResponseBody
    {
        public string sessionToken;
        public string refreshToken;
    }
}
