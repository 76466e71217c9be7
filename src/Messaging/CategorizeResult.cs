/*
 * Carries a categorized messaging exception and whether the reconnect loop should pass it to
 * HandleExternally.
 */
namespace Messaging
{
	public struct CategorizeResult
	{
		public MessagingException Exception;
		public bool HandleExternally;

		public CategorizeResult(MessagingException exception, bool handleExternally)
		{
			Exception = exception;
			HandleExternally = handleExternally;
		}
	}
}
