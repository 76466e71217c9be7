/*
 * Body POSTed by RefreshAsync. It has the same shape as LoginRequestBody, except that the token is
 * sent as refreshToken. The constructor copies the seven client fields from the caller's
 * parameters.
 */
using UserService.API.Login.Models;

namespace UserService.API.Login.Models
{
    internal class RefreshRequestBody : ClientInformationRequestParameters
    {
        public string refreshToken;

        public RefreshRequestBody(string refreshToken, ClientInformationRequestParameters parameters)
        {
            this.refreshToken = refreshToken;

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
