/*
 * Signals a client version marked deprecated; keeps the version string, and the message asks for
 * an update.
 */
using System;

namespace UserService.Exceptions
{
	public class UnsupportedClientVersionException : Exception
	{
		public string ClientVersion { get; }

		public UnsupportedClientVersionException(string clientVersion)
			: base($"Client version {clientVersion} is marked as deprecated. Update client to a newer version")
		{
			this.ClientVersion = clientVersion;
		}
	}
}
