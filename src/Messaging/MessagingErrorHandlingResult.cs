/*
 * Mutable holder recording whether an error was handled.
 */
namespace Messaging
{
	internal class MessagingErrorHandlingResult
	{
		public bool WasHandled;
	}
}
