/*
 * Body POSTed by LoginAsync: the login token plus a copy of the seven client fields. Because they
 * are copied, the caller's object is not serialized itself.
 */
namespace UserService.API.Login.Models
{
    internal class LoginRequestBody : ClientInformationRequestParameters
    {
        public string loginToken;

        public LoginRequestBody(string loginToken, ClientInformationRequestParameters parameters)
        {
            this.loginToken = loginToken;

            clientLanguage = parameters.clientLanguage;
            clientType = parameters.clientType;
            clientVersion = parameters.clientVersion;
            timeZone = parameters.timeZone;
            containerType = parameters.containerType;
            platformType = parameters.platformType;
            marketType = parameters.marketType;
        }
    }
}
