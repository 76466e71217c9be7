/*
 * Client details sent with login and refresh requests. LoginRequestBody and RefreshRequestBody
 * derive from this class, so these fields go into the same serialized body as the token.
 */
namespace UserService.API.Login.Models
{
    public class ClientInformationRequestParameters
    {
        public string clientType;
        public string clientVersion;
        public string clientLanguage;
        public string timeZone;
        public string platformType;
        public string containerType;
        public string marketType;
        
        /// <summary>
        /// Checks the seven fields in declaration order and stops at the first null or empty one,
        /// returning false with its name. For example, if clientType is set and clientVersion is
        /// empty, it reports "clientVersion" even if later fields are also empty. Because the
        /// method is internal, only code in this assembly can call it.
        /// </summary>
        internal bool Validate(out string missingParameterName)
        {
            missingParameterName = null;
            if (string.IsNullOrEmpty(clientType))
            {
                missingParameterName = nameof(clientType);
                return false;
            }
            if (string.IsNullOrEmpty(clientVersion))
            {
                missingParameterName = nameof(clientVersion);
                return false;
            }
            if (string.IsNullOrEmpty(clientLanguage))
            {
                missingParameterName = nameof(clientLanguage);
                return false;
            }
            if (string.IsNullOrEmpty(timeZone))
            {
                missingParameterName = nameof(timeZone);
                return false;
            }
            if (string.IsNullOrEmpty(platformType))
            {
                missingParameterName = nameof(platformType);
                return false;
            }
            if (string.IsNullOrEmpty(containerType))
            {
                missingParameterName = nameof(containerType);
                return false;
            }
            if (string.IsNullOrEmpty(marketType))
            {
                missingParameterName = nameof(marketType);
                return false;
            }
            return true;
        }
    }
}
