/*
 * Base exception type for the library; the exit-code and unknown-error exceptions derive from it,
 * and it offers the three standard Exception constructors.
 */
using System;

namespace OneConnect.Exceptions
{
	public class OneConnectException : Exception
	{
		public OneConnectException()
		{
		}

		public OneConnectException(string message) : base(message)
		{
		}

		public OneConnectException(string message, Exception ex) : base(message, ex)
		{
		}
	}
}
