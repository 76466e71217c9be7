/*
 * Wraps an access token; it is built from sessions and session DTOs.
 */
namespace OneConnect
{
	public class OneConnectId
	{
		public string Token;
	}
}
