/*
 * Records the outcome of a close. A null exception means success, an OperationCanceledException
 * means canceled, and any other exception means failure. Because IsCanceled tests only the
 * exception type, a result built through Failed with a cancellation exception also reports
 * IsCanceled.
 */
using System;
using System.Net.WebSockets;

namespace Messaging
{
	public struct MessagingCloseResult
	{
		private readonly Exception _exception;

		public MessagingCloseResult(Exception exception)
		{
			_exception = exception;
		}

		public Exception Exception => _exception;
		public bool IsSuccessful => _exception == null;
		public bool IsCanceled => _exception is OperationCanceledException;

		public static MessagingCloseResult Successful()
			=> new MessagingCloseResult(null);

		public static MessagingCloseResult Failed(Exception e)
			=> new MessagingCloseResult(e);

		public static MessagingCloseResult Canceled(OperationCanceledException oce)
			=> new MessagingCloseResult(oce);

		public static MessagingCloseResult Canceled()
			=> new MessagingCloseResult(new OperationCanceledException());
	}
}
