using System;

namespace Facebook.Common.Model
{
    /// <summary>
    /// Access token along with its two expiry times.
    /// </summary>
    public struct AccessToken
    {
        // Token representing app authorized access
        public string Token;

        /// <summary>
        /// Passed in through the constructor; nothing shown here reads it.
        /// </summary>
        public bool SupportsProlongation;

        // ExpirationTime is the time when the access token will expire
        // at the latest.
        public DateTime ExpirationTime;

        /// <summary>
        /// The time after which the user must reauthorize data access.
        /// </summary>
        public DateTime DataAccessExpirationTime;

        /// <summary>
        /// DataAccessExpirationTime can be different from ExpirationTime;
        /// IFacebook.IsDataAccessExpired and ReauthorizeDataAccess deal with it.
        /// </summary>
        public AccessToken(string token, bool supportsProlongation, DateTime expirationTime, DateTime dataAccessExpirationTime)
        {
            Token = token;
            SupportsProlongation = supportsProlongation;
            ExpirationTime = expirationTime;
            DataAccessExpirationTime = dataAccessExpirationTime;
        }
    }
}
