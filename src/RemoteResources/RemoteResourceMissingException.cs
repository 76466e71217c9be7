/*
 * Exception derived from RemoteResourceException that passes a message, and optionally an inner
 * exception, to its base.
 */
using System;

namespace RemoteResources
{
	public class RemoteResourceMissingException : RemoteResourceException
	{
		public RemoteResourceMissingException(string message) : base(message)
		{
		}

		public RemoteResourceMissingException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
