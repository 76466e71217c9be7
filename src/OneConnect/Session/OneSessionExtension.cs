/*
 * Converts a session into a OneConnectId that carries only its access token.
 */
namespace OneConnect.Session
{
	internal static class OneSessionExtension
	{
		public static OneConnectId ToOneId(this OneSession @this)
		{
			return new OneConnectId {Token = @this.AccessToken};
		}
	}
}
