/*
 * Describes a closed connection: its sender, the exception if there is one, and whether the close
 * was graceful.
 */
using System;

namespace Messaging
{
	public sealed class MessagingDisconnectedEventArgs : EventArgs
	{
		private readonly object _sender;
		private readonly Exception _exception;
		private readonly bool _graceful;

		public MessagingDisconnectedEventArgs(object sender)
		{
			_sender = sender;
			_exception = null;
			_graceful = true;
		}

		public MessagingDisconnectedEventArgs(object sender, Exception exception)
		{
			_sender = sender;
			_exception = exception;
			// Reads the property after the field has been assigned, so graceful means no
			// exception; for example, a null exception gives Graceful true.
			_graceful = Exception == null;
		}

		public object Sender => _sender;
		public bool Graceful => _graceful;
		public Exception Exception => _exception;

		/// <summary>
		/// A non-graceful close always has a non-null exception here, so the formatting call has an
		/// instance to work on.
		/// </summary>
		public override string ToString() => Graceful
			? "Graceful disconnect"
			: $"Disconnect failed: {_exception.ToStringNoStackTrace()}";
	}
}
