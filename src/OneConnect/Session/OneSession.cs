/*
 * Stored session holding the tokens and expiry; PathKey returns StorageId to satisfy ISession.
 */
using Browser.Ng;

namespace OneConnect.Session
{
	public class OneSession : ISession
	{
		public string PathKey => StorageId;

		public string AccessToken;
		public System.DateTime ExpirationTime;
		public string RefreshToken;
		public string StorageId;
	}
}
