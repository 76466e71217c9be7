/*
 * Drives the lifecycle of one connection: connect, graceful disconnect, close, and automatic
 * reconnect with backoff when the connection closes unexpectedly. Each public operation first
 * records a desired state, then takes a single semaphore, then checks the desired state again. If
 * a later request has replaced it in the meantime, the earlier operation returns canceled. Connect
 * and automatic-reconnect tokens are linked to one shared cancellation source, which close and
 * disconnect cancel. Every transition goes through an internal helper that sets State, raises the
 * public event and then calls the matching abstract hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using XLog;
using System.Threading;

namespace Messaging
{
	public abstract partial class MessagingConnectStrategyBase<TConnectData, TDisconnectData> : IMessagingConnectStrategy<TConnectData, TDisconnectData>, IDisposable
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(MessagingConnectStrategyBase<TConnectData, TDisconnectData>));

		/// <summary>
		/// Holds the most recently requested target. A mismatch after acquiring the semaphore means
		/// a newer request arrived, and the waiting operation returns canceled.
		/// </summary>
		private enum DesiredState
		{
			Closed, Connected, Disconnected
		}

		// Connecting

		private readonly AmbientTaskFactory<Task<bool>> _ambientTaskFactory;
		/// <summary>
		/// Its Connected and ConnectionClosed events drive State. The handlers are attached in the
		/// constructor and removed in Dispose.
		/// </summary>
		private readonly IConnection<TConnectData, TDisconnectData> _connection;
		/// <summary>
		/// Supplies MaxAttempts and the delay for each reconnect attempt, indexed by attempt count.
		/// </summary>
		private readonly IBackoffConfiguration _backoffConfiguration;
		/// <summary>
		/// Decides, for each MessagingException during reconnect, whether it goes to
		/// HandleExternally and which exception to use.
		/// </summary>
		private readonly IErrorRecognizer _connectionErrorCategorizer;

		private MessagingState _state;

		/// <summary>
		/// CancelConnect cancels this source. Because connect and automatic-reconnect tokens are
		/// linked to it, cancelling it aborts those operations.
		/// </summary>
		private readonly RepeatableCancellationTokenSource _connectCancellationTokenSource = new RepeatableCancellationTokenSource();

		/// <summary>
		/// Keeps the arguments of the most recent close reported by the connection, for
		/// LastMessagingDisconnectedEventArgs.
		/// </summary>
		private MessagingDisconnectedEventArgs _lastMessagingDisconnectedEventArgs;

		private DesiredState _desiredState;

		/// <summary>
		/// Every event starts with a no-op handler, so it can be invoked without a null check.
		/// </summary>
		public event Action<TConnectData> Connecting = _ => { };

		public event Action Connected = () => { };

		public event Action Reconnecting = () => { };

		public event Action<MessagingException> ConnectAttemptFailed = _ => { };

		public event Action<Exception> DisconnectFailed = _ => { };

		public event Action<Exception> ConnectAttemptFailedUnexpectedly = _ => { };

		public event Action<Exception> ConnectAttemptCanceled = _ => { };

		public event Action<Exception> ReconnectFailed = _ => { };

		// Disconnecting

		public event Action<MessagingDisconnectedEventArgs> ConnectionClosed = _ => { };

		public event Action Disconnecting = () => { };

		public event Action Closing = () => { };

		/// <summary>
		/// The reconnect loop awaits this for errors the categorizer flags. The default completes
		/// at once.
		/// </summary>
		public Func<MessagingException, Task> HandleExternally { get; set; } = _ => Task.FromResult(true);

		protected MessagingConnectStrategyBase(
			AmbientTaskFactory<Task<bool>> ambientTaskFactory,
			IConnection<TConnectData, TDisconnectData> connection,
			IBackoffConfiguration backoffConfiguration,
			IErrorRecognizer connectionErrorCategorizer)
		{
			_ambientTaskFactory = ambientTaskFactory;

			_connection = connection;
			_connection.Connected += OnConnectedInternal;
			_connection.ConnectionClosed += OnConnectionClosedInternal;

			_backoffConfiguration = backoffConfiguration;
			_connectionErrorCategorizer = connectionErrorCategorizer;
		}

		public MessagingState State
		{
			get { return _state; }
			private set
			{
				Log.Debug(Logging.Category, $"Old state: {_state}, new state: {value}");
				_state = value;
			}
		}

		public IAdditionalDataProvider AdditionalDataProvider
		{
			get { return _connection.AdditionalDataProvider; }
			set { _connection.AdditionalDataProvider = value; }
		}

		/// <summary>
		/// Has a count of one, so connect, disconnect, close and reconnect run one at a time. Each
		/// of them releases it in a finally block.
		/// </summary>
		private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1);

		public async Task<MessagingConnectResult> ConnectAsync(TConnectData connectData,
			CancellationToken cancellationToken = default(CancellationToken))
		{
 			// Links the caller's token with the shared connect source, so a CloseAsync or a
 			// graceful disconnect can abort this connect as well.
 			var realCancellationToken = WithConnectCancellation(cancellationToken);
			try
			{
				realCancellationToken.ThrowIfCancellationRequested();
				// Set before waiting, so an operation already queued on the semaphore will see on
				// entry that it has been superseded.
				_desiredState = DesiredState.Connected;

				Log.Debug(Logging.Category, "Connect: Taking semaphore");
				await _semaphore.WaitAsync(realCancellationToken);
				try
				{
					Log.Debug(Logging.Category, "Connect: Took semaphore");
					// Another request changed the desired state while this call waited. For
					// example, a CloseAsync issued meanwhile makes this return Canceled without
					// touching the connection.
					if (_desiredState != DesiredState.Connected)
					{
						Log.Warn(Logging.Category, "Connect was canceled. Desired state changed from Connected to " + _desiredState);
						return MessagingConnectResult.Canceled();
					}
					// Closes any existing connection first, passing false so the shared connect
					// source is not cancelled. Cancelling it here would cancel
					// realCancellationToken, since that token is linked to it.
					CloseInternal(false);

					return await ConnectInternal(connectData, realCancellationToken);
				}
				finally
				{
					_semaphore.Release();
					Log.Debug(Logging.Category, "Connect: Released semaphore");
				}
			}
			catch (OperationCanceledException operationCanceledException) when (realCancellationToken.IsCancellationRequested)
			{
				// Only cancellation of the linked token maps to Canceled. An
				// OperationCanceledException from any other source propagates to the caller.
				return MessagingConnectResult.Canceled(operationCanceledException);
			}
		}


		public async Task<MessagingDisconnectResult> DisconnectAsync(
			TDisconnectData disconnectData,
			CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				// Uses only the caller's token, so a later CloseAsync cannot abort this disconnect
				// through the shared source.
				cancellationToken.ThrowIfCancellationRequested();
				_desiredState = DesiredState.Disconnected;

				Log.Debug(Logging.Category, "Disconnect: Taking semaphore");
				await _semaphore.WaitAsync(cancellationToken);
				try
				{
					Log.Debug(Logging.Category, "Disconnect: Took semaphore");

					// A graceful disconnect needs a live connection. Without one, the result is
					// Failed with an InvalidOperationException.
					if (_connection.IsConnected)
					{
						if (_desiredState != DesiredState.Disconnected)
						{
							Log.Warn(Logging.Category, "Disonnect was canceled. Desired state changed from Connected to " + _desiredState);
							return MessagingDisconnectResult.Canceled();
						}

						// State can already be Disconnected while the connection still reports
						// IsConnected; this yields CantDisconnect instead of a second disconnect.
						if (State == MessagingState.Disconnected)
						{
							Log.Warn(Logging.Category, "Already disconnected");
							return MessagingDisconnectResult.CantDisconnect();
						}

						return await DisconnectInternal(disconnectData, cancellationToken);
					}
					Log.Warn(Logging.Category, "No connection, can't disconnect gracefuly");
					return MessagingDisconnectResult.Failed(new InvalidOperationException(
						"No connection, can't disconnect gracefuly"));
				}
				finally
				{
					_semaphore.Release();
					Log.Debug(Logging.Category, "Disconnect: Released semaphore");
				}
			}
			catch (OperationCanceledException operationCanceledException) when (cancellationToken.IsCancellationRequested)
			{
				return MessagingDisconnectResult.Canceled(operationCanceledException);
			}
		}

		private async Task<MessagingDisconnectResult> DisconnectInternal(
			TDisconnectData disconnectData, CancellationToken cancellationToken)
		{
			Log.Debug(Logging.Category, "Disconnecting");

			// Entering Disconnecting before the await means the graceful close that follows counts
			// as self-initiated, so no reconnect starts. This step also cancels pending connects.
			OnDisconnectingInternal();
			try
			{
				await _connection.DisconnectAsync(disconnectData, cancellationToken);
				return MessagingDisconnectResult.Successful();
			}
			catch (OperationCanceledException oce) when (cancellationToken.IsCancellationRequested)
			{
				OnDisconnectFailed(oce);
				return MessagingDisconnectResult.Canceled(oce);
			}
			catch (Exception e)
			{
				OnDisconnectFailed(e);
				return MessagingDisconnectResult.Failed(e);
			}
		}

		public async Task<MessagingCloseResult> CloseAsync()
		{
			Log.Debug(Logging.Category, "Closing");
			// Set first, so any operation that acquires the semaphore before this one sees that a
			// close was requested after it.
			_desiredState = DesiredState.Closed;
			try
			{
				// Aborts connects and reconnects whose tokens are linked to the shared source,
				// including ones still waiting on the semaphore.
				CancelConnect();
				Log.Debug(Logging.Category, "Close: Taking semaphore");
				await _semaphore.WaitAsync();
				try
				{
					Log.Debug(Logging.Category, "Close: Took semaphore");
					// A connect, disconnect or reconnect requested after this close wins, and the
					// close returns Canceled without closing anything.
					if (_desiredState != DesiredState.Closed)
					{
						return MessagingCloseResult.Canceled();
					}
					CloseInternal();
					Log.Debug(Logging.Category, "Closed");
					return MessagingCloseResult.Successful();
				}
				finally
				{
					_semaphore.Release();
					Log.Debug(Logging.Category, "Close: Released semaphore");
				}
			}
			catch (OperationCanceledException oce)
			{
				// A cancellation here also raises DisconnectFailed, while other exceptions only
				// produce a Failed result.
				OnDisconnectFailed(oce);
				return MessagingCloseResult.Canceled(oce);
			}
			catch (Exception e)
			{
				return MessagingCloseResult.Failed(e);
			}
		}

		/// <summary>
		/// Enters Closing, then asks the connection to close. A true return means the close
		/// finished at once and State becomes Disconnected. Otherwise the connection's
		/// ConnectionClosed event sets State later.
		/// </summary>
		private void CloseInternal(bool cancelConnect = true)
		{
			OnClosingInternal(cancelConnect);
			if (_connection.Close())
			{
				Log.Debug(Logging.Category, "Close finished synchronously");
				State = MessagingState.Disconnected;
			}
			else
			{
				Log.Debug(Logging.Category, "Close will finish asynchronously");
			}
		}

		/// <summary>
		/// Closes without taking the semaphore, then detaches from the connection's events.
		/// </summary>
		public virtual void Dispose()
		{
			CloseInternal();
			_connection.Connected -= OnConnectedInternal;
			_connection.ConnectionClosed -= OnConnectionClosedInternal;
		}

		/// <summary>
		/// Runs the backoff loop under the semaphore. The automatic reconnect after an unexpected
		/// close comes through here, and derived classes can call it too.
		/// </summary>
		protected async Task<MessagingConnectResult> ReconnectAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			try
			{
				_desiredState = DesiredState.Connected;
				await _semaphore.WaitAsync(cancellationToken);
				try
				{
					if (_desiredState != DesiredState.Connected)
					{
						Log.Warn(Logging.Category, "Connect was canceled. Desired state changed from Connected to " + _desiredState);
						return MessagingConnectResult.Canceled();
					}

					return await ReconnectInternal(cancellationToken);
				}
				finally
				{
					_semaphore.Release();
				}
			}
			catch (OperationCanceledException operationCanceledException) when (cancellationToken.IsCancellationRequested)
			{
				return MessagingConnectResult.Canceled(operationCanceledException);
			}
		}

		/// <summary>
		/// Waits GetLockout(0), then tries up to MaxAttempts + 1 times, waiting GetLockout(n) after
		/// the nth failure. With MaxAttempts = 2 the sequence is: delay(0), try, delay(1), try,
		/// delay(2), try, delay(3), then Failed with three aggregated exceptions.
		/// </summary>
		private async Task<MessagingConnectResult> ReconnectInternal(
			CancellationToken cancellationToken)
		{
			// Initial reconnect attempt
			int reconnectCount = 0;
			var exceptions = new List<Exception>();
			Exception lastException = null;
			// The initial delay and the backoff delays do not take the token. Cancellation is
			// noticed only at the check after each attempt and its delay.
			await Task.Delay(_backoffConfiguration.GetLockout(0));

			bool reconnected = false;
			bool canceled = false;
			while (reconnectCount <= _backoffConfiguration.MaxAttempts && !reconnected && !canceled)
			{
				OnReconnectingInternal();

				try
				{
					await _connection.ReconnectAsync(cancellationToken);
					reconnected = true;
				}
				catch (MessagingException me)
				{
					lastException = me;

					// The categorizer may return a different exception. When it flags the error,
					// that exception is recorded and awaited through HandleExternally before the
					// failure event fires.
					var categorized = _connectionErrorCategorizer.Categorize(me);

					if (categorized.HandleExternally)
					{
						lastException = categorized.Exception;

						await HandleExternally(categorized.Exception);
					}

					// Raised for every MessagingException, whether or not it was handled
					// externally.
					OnConnectAttemptFailedInternal(me);
				}
				catch (OperationCanceledException operationCanceledException) when (cancellationToken.IsCancellationRequested)
				{
					// A cancellation of this token still counts as a failed attempt, and the loop
					// stops at the cancellation check below.
					lastException = operationCanceledException;
					OnConnectAttemptCanceledInternal(operationCanceledException);
				}
				catch (Exception e)
				{
					lastException = e;
					OnConnectAttemptFailedUnexpectedlyInternal(e);
				}

				if (!reconnected)
				{
					exceptions.Add(lastException);

					++reconnectCount;

					// Backoff
					await Task.Delay(_backoffConfiguration.GetLockout(reconnectCount));
				}

				// Checked after the backoff delay, so a cancelled reconnect first waits out that
				// delay and then returns Canceled.
				canceled = cancellationToken.IsCancellationRequested;
			}

			if (reconnected)
				return MessagingConnectResult.Successful();

			// Cancellation takes precedence even when the attempts are also exhausted.
			if (canceled)
				return MessagingConnectResult.Canceled();

			// Holds one exception per failed attempt, in attempt order.
			var aggregateException = new AggregateException(exceptions);

			OnReconnectFailedInternal(aggregateException);
			return MessagingConnectResult.Failed(aggregateException);
		}

		private void CancelConnect()
		{
			Log.Debug(Logging.Category, "Cancelling connect");
			_connectCancellationTokenSource.Cancel();
		}

		private CancellationTokenSource WithConnectCancellationTokenSource(
			CancellationToken cancellationToken)
		{
			return CancellationTokenSource.CreateLinkedTokenSource(cancellationToken,
				_connectCancellationTokenSource.Token);
		}

		/// <summary>
		/// Returns a token that is cancelled by either the caller's token or CancelConnect.
		/// </summary>
		private CancellationToken WithConnectCancellation(CancellationToken cancellationToken)
		{
			return WithConnectCancellationTokenSource(cancellationToken).Token;
		}

		private void OnConnectingInternal(TConnectData connectData)
		{
			Log.Info(Logging.Category, "Connecting");
			State = MessagingState.Connecting;

			Connecting(connectData);
			OnConnecting(connectData);
		}

		private void OnConnectedInternal()
		{
			Log.Info(Logging.Category, "Connected");
			State = MessagingState.Connected;

			Connected();
			OnConnected();
		}

		/// <summary>
		/// A graceful close while Reconnecting, Connecting, Disconnecting or Closing counts as
		/// self-initiated. Every other close, and every non-graceful close, schedules a reconnect.
		/// </summary>
		private void OnConnectionClosedInternal(MessagingDisconnectedEventArgs eventArgs)
		{
			Log.Info(Logging.Category, $"Connection was closed: {eventArgs}");
			_lastMessagingDisconnectedEventArgs = eventArgs;

			var oldState = State;
			var wasInitiatedByUs = eventArgs.Graceful &&
			                       ((oldState == MessagingState.Reconnecting) ||
			                       (oldState == MessagingState.Connecting) ||
								   (oldState == MessagingState.Disconnecting)
			                       || (oldState == MessagingState.Closing))
				;

			// State is updated before the events fire, so handlers already see Disconnected.
			State = MessagingState.Disconnected;

			ConnectionClosed(eventArgs);
			OnConnectionClosed(eventArgs);

			if (!wasInitiatedByUs)
			{
				Log.Info(Logging.Category, "Close wasn't initiated by us, trying to reconnect");
				// Starts the reconnect on the utility factory instead of inside the connection's
				// event handler. The returned task is not awaited. Its token is linked to the
				// shared source, so CloseAsync can stop it.
				_ambientTaskFactory
					.UtilityTaskFactory
					.StartNew(() => ReconnectAsync(WithConnectCancellation(CancellationToken.None)));
			}
		}

		public MessagingDisconnectedEventArgs LastMessagingDisconnectedEventArgs
            => _lastMessagingDisconnectedEventArgs;

        private void OnConnectAttemptCanceledInternal(OperationCanceledException oce)
		{
			State = MessagingState.Disconnected;

			ConnectAttemptCanceled(oce);
			OnConnectAttemptCanceled(oce);
		}

		private void OnConnectAttemptFailedInternal(MessagingException messagingException)
		{
			State = MessagingState.ConnectAttemptFailed;
			ConnectAttemptFailed(messagingException);
			OnConnectAttemptFailed(messagingException);
		}

		private void OnDisconnectFailed(Exception e)
		{
			State = MessagingState.Disconnected;
			DisconnectFailed(e);
			OnDisonnectFailed(e);
		}

		private void OnConnectAttemptFailedUnexpectedlyInternal(Exception exception)
		{
			State = MessagingState.ConnectAttemptFailed;
			ConnectAttemptFailedUnexpectedly(exception);
			OnConnectAttemptFailedUnexpectedly(exception);
		}

		private void OnReconnectingInternal()
		{
			State = MessagingState.Reconnecting;
			Reconnecting();
			OnReconnecting();
		}

		private void OnReconnectFailedInternal(AggregateException aggregateException)
		{
			State = MessagingState.ReconnectFailed;
			ReconnectFailed(aggregateException);
			OnReconnectFailed(aggregateException);
		}

		/// <summary>
		/// Cancelling here stops any connect or reconnect that is running alongside the graceful
		/// disconnect.
		/// </summary>
		private void OnDisconnectingInternal()
		{
			State = MessagingState.Disconnecting;
			CancelConnect();
			Disconnecting();
			OnDisconnecting();
		}

		private void OnClosingInternal(bool cancelConnect)
		{
			State = MessagingState.Closing;
			if (cancelConnect)
			{
				CancelConnect();
			}
			Closing();
			OnClosing();
		}

		/// <summary>
		/// Each hook below is called after its matching public event, with State already updated.
		/// </summary>
		protected abstract void OnConnectionClosed(MessagingDisconnectedEventArgs messagingDisconnectedEventArgs);

		protected abstract void OnConnecting(TConnectData connectData);

		protected abstract void OnConnectAttemptCanceled(OperationCanceledException operationCanceledException);

		protected abstract void OnConnectAttemptFailed(MessagingException messagingException);

		protected abstract void OnDisonnectFailed(Exception e);

		protected abstract void OnConnectAttemptFailedUnexpectedly(Exception exception);

		protected abstract void OnConnected();

		protected abstract void OnReconnecting();

		protected abstract void OnReconnectFailed(AggregateException aggregateException);

		protected abstract void OnDisconnecting();

		protected abstract void OnClosing();
	}
}
