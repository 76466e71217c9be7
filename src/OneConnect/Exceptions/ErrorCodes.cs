/*
 * Holds one lowercase error-code string constant for use across the library.
 */
namespace OneConnect.Exceptions
{
	internal class ErrorCodes
	{
		public const string AccountBanned = "account_banned";
	}
}
