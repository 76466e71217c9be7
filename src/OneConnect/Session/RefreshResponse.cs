/*
 * Refresh result with snake_case fields. ToOneSession turns the string expires_in into an absolute
 * local time through ToExpirationTime, which throws if the value is not numeric.
 */
namespace OneConnect.Session
{
	internal class RefreshResponse
	{
		public string access_token;
		public string expires_in;
		public string ocid;
		public string refresh_token;

		public OneSession ToOneSession(string storageId)
		{
			return new OneSession
			{
				StorageId = storageId, 
				AccessToken = access_token, 
				ExpirationTime = expires_in.ToExpirationTime(),
				RefreshToken = refresh_token
			};
		}
	}
}
