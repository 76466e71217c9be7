/*
 * Defines uppercase exit-code string constants. OneConnectUserCanceledException passes
 * UserCanceled as its code, and AccountBanned also appears in lowercase form in ErrorCodes.
 */
namespace OneConnect.Exceptions
{
	internal class ExitCodes
	{
		public const string AuthenticationSuccess = "AUTHENTICATION_SUCCESS";
		public const string UserCanceled = "USER_CANCELED";
		public const string EmailConfirmationRequired = "EMAIL_CONFIRMATION_REQUIRED";
		public const string PasswordResetRequested = "PASSWORD_RESET_REQUESTED";
		public const string ServiceUnavailable = "SERVICE_UNAVAILABLE";
		public const string AccountBanned = "ACCOUNT_BANNED";
	}
}
