/*
 * Runs the payment service's recovery, either through Run or whenever the service raises
 * RequestingRecovery, and can repeat it at a fixed interval. Each Run initializes the service
 * first and skips recovery if that returns false. The _restoring and _restoreAgain flags keep one
 * recovery call in flight: a request arriving during a run exits at once and makes the running
 * loop go again without delay. Dispose unsubscribes and cancels the shared token, ending any loop
 * or delay that observes it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace InAppPurchases
{
	public class PaymentRecoveryService : IPaymentRecoveryService
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("Payments");

		private readonly IPaymentService _paymentService;
		private readonly PaymentRecoverySettings _settings;
		private readonly CancellationTokenSource _disposeTokenSource;
		private readonly CancellationToken _disposeToken;

		private bool _restoring;
		private bool _restoreAgain;

		public PaymentRecoveryService(IPaymentService paymentService, PaymentRecoverySettings settings)
		{
			_paymentService = paymentService;
			_settings = settings;
			_disposeTokenSource = new CancellationTokenSource();
			_disposeToken = _disposeTokenSource.Token;

			_paymentService.RequestingRecovery += OnRequestingRecovery;
		}

		public void Dispose()
		{
			_paymentService.RequestingRecovery -= OnRequestingRecovery;
			_disposeTokenSource.Cancel();
		}

		public async Task Run(bool afterDelay = false)
		{
			if (await _paymentService.Initialize())
			{
				await RunRecovery(afterDelay);
			}
		}

		private async void OnRequestingRecovery(bool afterDelay)
		{
			Log.Info("Triggering recovery flow.");

			await Run(afterDelay);
		}

		private async Task RunRecovery(bool initialAfterDelay)
		{
			CancellationToken token = _disposeToken;
			bool afterDelay = initialAfterDelay;

			try
			{
				token.ThrowIfCancellationRequested();

				while (true)
				{
					token.ThrowIfCancellationRequested();

					if (afterDelay)
					{
						// Interval is in seconds; e.g. 30 waits 30000 ms, and cancellation ends
						// the wait early.
						await Task.Delay(_settings.ContinuousRecoveryInterval * 1000, token);
					}

					token.ThrowIfCancellationRequested();

					// Read before the call, so a loop that found another run active stops. Only
					// the loop that owned the run repeats when _restoreAgain was set during it.
					bool overlapping = _restoring;
					bool shouldRetry = await RunRecovery(token);

					if (_restoreAgain && !overlapping)
					{
						Log.Info("Scheduling to run recovery flow again.");

						afterDelay = false;
					}
					else if (!shouldRetry || !_settings.ContinuousRecoveryEnabled)
					{
						break;
					}
					else
					{
						Log.Info($"Continuous recovery is enabled. Scheduling to run recovery flow again in {_settings.ContinuousRecoveryInterval} seconds.");

						afterDelay = true;
					}
				}
			}
			catch (OperationCanceledException)
			{
				Log.Info("Recovery cancelled.");
			}
		}

		private async Task<bool> RunRecovery(CancellationToken token)
		{
			_restoreAgain = false;

			if (_restoring)
			{
				Log.Warn("Another recovery flow in process. Recovery flow will be scheduled to run again.");

				_restoreAgain = true;
				return false;
			}

			_restoring = true;

			Log.Info("Recovery flow started.");

			try
			{
				bool shouldRetry = await _paymentService.RunRecovery(token);

				Log.Info("Recovery flow completed." + (shouldRetry ? " Should retry." : string.Empty));

				return shouldRetry;
			}
			catch (OperationCanceledException)
			{
				throw;
			}
			catch (Exception e)
			{
				Log.Error("Recovery flow failed.", e);

				// Other failures are logged and reported as retryable, so continuous recovery
				// tries again.
				return true;
			}
			finally
			{
				_restoring = false;
			}
		}
	}
}
