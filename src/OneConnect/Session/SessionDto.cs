/*
 * Session data with expires_in as a number of seconds. ToSession adds it to the local clock at
 * call time, so 3600 at 10:00 gives an ExpirationTime of 11:00.
 */
using System;

namespace OneConnect.Session
{
	internal class SessionDto
	{
		public string access_token;
		public string refresh_token;
		public long expires_in;

		public OneConnectId ToId()
		{
			return new OneConnectId {Token = access_token};
		}

		public OneSession ToSession(string storageId)
		{
			return new OneSession
			{
				AccessToken = access_token,
				ExpirationTime = DateTime.Now + TimeSpan.FromSeconds(expires_in),
				RefreshToken = refresh_token,
				StorageId = storageId
			};
		}
	}
}
