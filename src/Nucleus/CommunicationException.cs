/*
 * Abstract base for communication errors, carrying a message and optionally the exception that
 * caused it.
 */
using System;

namespace Nucleus
{
	public abstract class CommunicationException : Exception
	{
		protected CommunicationException(string message) : base(message) { }
		protected CommunicationException(string message, Exception innerException) : base(message, innerException) { }
	}
}
