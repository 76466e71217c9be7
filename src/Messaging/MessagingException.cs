/*
 * Base messaging exception. Its constructor rejects a null inner exception with
 * ArgumentNullException.
 */
using System;

namespace Messaging
{
	public class MessagingException : Exception
	{
		public MessagingException(string message, Exception innerException)
			: base(message, innerException)
		{
			if (innerException == null)
				throw new ArgumentNullException(nameof(innerException));
		}
	}
}
