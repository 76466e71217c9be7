/*
 * Outcome of a graceful disconnect. Success, failure and cancellation are carried by the
 * exception, and a separate flag marks a disconnect refused because the strategy was already
 * disconnected.
 */
using System;
using System.Net.WebSockets;

namespace Messaging
{
	public struct MessagingDisconnectResult
	{
		private readonly Exception _exception;
		private readonly bool _cantDisconnect;

		private MessagingDisconnectResult(Exception exception, bool cantDisconnect)
		{
			_exception = exception;
			_cantDisconnect = cantDisconnect;
		}

		public Exception Exception => _exception;
		/// <summary>
		/// A CantDisconnect result has no exception, so the flag must be excluded here or that
		/// result would read as successful.
		/// </summary>
		public bool IsSuccessful => _exception == null && !_cantDisconnect;
		/// <summary>
		/// Tests only the exception type, so Failed called with a cancellation exception also
		/// reports canceled.
		/// </summary>
		public bool IsCanceled => _exception is OperationCanceledException;
		public bool CantDisconnet => _cantDisconnect;

		public static MessagingDisconnectResult Successful()
			=> new MessagingDisconnectResult(null, false);

		public static MessagingDisconnectResult Failed(Exception e)
			=> new MessagingDisconnectResult(e, false);

		public static MessagingDisconnectResult Canceled(OperationCanceledException e)
			=> new MessagingDisconnectResult(e, false);

		public static MessagingDisconnectResult Canceled()
			=> new MessagingDisconnectResult(new OperationCanceledException(), false);

		public static MessagingDisconnectResult CantDisconnect()
			=> new MessagingDisconnectResult(null, true);

		/// <summary>
		/// The checks run in order, so a Failed result carrying a cancellation exception prints
		/// "Canceled".
		/// </summary>
		public override string ToString() => IsSuccessful ? "Successful"
			: IsCanceled ? "Canceled"
			: CantDisconnet ? "Cant disconnect"
			: "Failed: " + _exception;
	}
}
