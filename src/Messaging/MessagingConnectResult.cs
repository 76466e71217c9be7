/*
 * Outcome of a connect or reconnect. A null exception means success, an OperationCanceledException
 * means canceled, and a flag marks errors meant for an external handler. The constructor is
 * private, so instances come only from the static factories, and only HandleExternally sets the
 * flag.
 */
using System;
using System.Net.WebSockets;

namespace Messaging
{
	public struct MessagingConnectResult
	{
		private readonly Exception _exception;
		private readonly bool _needsHandling;

		private MessagingConnectResult(Exception exception, bool needsHandling)
		{
			_exception = exception;
			_needsHandling = needsHandling;
		}

		public bool IsSuccessful => _exception == null;
		public bool IsCanceled => _exception is OperationCanceledException;
		public bool NeedsHandling => _needsHandling;
		public Exception Exception => _exception;

		public static MessagingConnectResult Successful() 
			=> new MessagingConnectResult(null, false);

		public static MessagingConnectResult Failed(Exception e) 
			=> new MessagingConnectResult(e, false);

		public static MessagingConnectResult Canceled()
			=> Canceled(new OperationCanceledException());

		public static MessagingConnectResult Canceled(OperationCanceledException e)
			=> new MessagingConnectResult(e, false);

		public static MessagingConnectResult HandleExternally(Exception e)
			=> new MessagingConnectResult(e, true);

		/// <summary>
		/// The checks run in order, so a cancellation exception passed to HandleExternally still
		/// prints as "Canceled".
		/// </summary>
		public override string ToString() =>
			IsSuccessful ? "Successful"
			: IsCanceled ? "Canceled"
			: NeedsHandling ? "Needs external handling: " + _exception
			: "Failed: " + _exception;
	}
}
