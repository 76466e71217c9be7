/*
 * JSON body that both registration and connect post, carrying only the identity token.
 */
namespace UserService.Registration.Apple.Models.Request
{
    internal class AppleSignInRegistrationRequestBody
    {
        public string identityToken;
    }
}
