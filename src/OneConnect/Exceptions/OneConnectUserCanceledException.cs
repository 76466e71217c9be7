/*
 * Exit-code exception whose code is always ExitCodes.UserCanceled; callers supply only the
 * optional description.
 */
using OneConnect.Exceptions;

namespace OneConnect.Exceptions
{
	public class OneConnectUserCanceledException : OneConnectExitCodeException
	{
		public OneConnectUserCanceledException(string message = null) : base(ExitCodes.UserCanceled, message)
		{
		}
	}
}
