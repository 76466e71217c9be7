/*
 * Messaging exception for conversion failures. The message-only constructor supplies a new empty
 * inner exception because the base type rejects a null one.
 */
using System;

namespace Messaging
{
	public class MessageConvertException : MessagingException
	{
		public MessageConvertException(string message) : base(message, new Exception()) { }

		public MessageConvertException(string message, Exception innerException)
			: base(message, innerException)
		{
			if (innerException == null)
				throw new ArgumentNullException(nameof(innerException));
		}
	}
}
