/*
 * Query parameter names used by UriResolver when it builds URLs. GrantTypeValue is a value rather
 * than a key: it is sent as the grant type and shares its text with the RefreshToken key.
 */
namespace OneConnect.Urls
{
	internal class OneConnectQueryConstants
	{
		public const string ClientId = "client_id";
		public const string Platform = "platform";
		public const string RandomSeed = "rnd";
		public const string Language = "lang";
		public const string SessionId = "session_id";
		public const string PageId = "page";
		public const string Payload = "payload";
		public const string RefreshToken = "refresh_token";
		public const string GrantType = "grant_type";
		public const string GrantTypeValue = "refresh_token";
	}
}
