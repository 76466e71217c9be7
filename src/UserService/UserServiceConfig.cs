/*
 * Immutable holder for two storage key names and the header name used for the session token, all
 * fixed at construction and exposed read-only.
 */
namespace UserService
{
    public class UserServiceConfig
    {
        public string AuthorizationContextStorageKey { get; }

        public string DeviceGuidPersistentStorageKey { get; }

        public string SessionTokenHeader { get; }

        public UserServiceConfig(string authorizationContextStorageKey, string deviceGuidPersistentStorageKey,
            string sessionTokenHeader)
        {
            AuthorizationContextStorageKey = authorizationContextStorageKey;
            DeviceGuidPersistentStorageKey = deviceGuidPersistentStorageKey;
            SessionTokenHeader = sessionTokenHeader;
        }
    }
}
