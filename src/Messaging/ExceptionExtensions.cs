/*
 * Formats an exception chain as type names and messages, without stack traces.
 */
using System;

namespace Messaging
{
	internal static class ExceptionExtensions
	{
		public static string ToStringNoStackTrace(this Exception e)
		{
			string retval = $"{e.GetType().Name}";
			if (e.Message != null && e.Message.Length > 0)
				retval += ": " + e.Message;
			// Recurses into each inner exception, so a two-level chain reads "A: x ---> B: y"
			// followed by line breaks.
			if (e.InnerException != null)
				retval += " ---> " + e.InnerException.ToStringNoStackTrace() + Environment.NewLine;
			return retval;
		}
	}
}
