/*
 * Exception that keeps a read-only dictionary of query key/value pairs and sets no message of its
 * own.
 */
using System.Collections.Generic;

namespace OneConnect.Exceptions
{
	public class UnknownErrorException : OneConnectException
	{
		public readonly IReadOnlyDictionary<string, string> Query;

		public UnknownErrorException(IReadOnlyDictionary<string, string> query)
		{
			Query = query;
		}
	}
}
