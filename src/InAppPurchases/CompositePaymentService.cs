/*
 * Combines a main and a fallback payment service behind one IPaymentService, starting on the main
 * one and moving to the fallback once the main returns a payment without a purchase. Buy,
 * BuyPending, Recover, GetSubscriptions and IsAvailable first await one shared initialization of
 * both services. Calls then go to whichever service the one-way _fallbackMode flag selects. Every
 * event subscription is forwarded to both services. Batch recovery and disposal always reach both
 * services in turn, main first.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace InAppPurchases
{
	public class CompositePaymentService<TExtra> : IPaymentService<TExtra> where TExtra : class, new()
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("Payments");

		private readonly IPaymentService<TExtra> _mainPaymentService;
		private readonly IPaymentService<TExtra> _fallbackPaymentService;

		/// <summary>
		/// Created on the first Initialize call and then reused, so each service is initialized at
		/// most once per instance; a faulted task is kept too.
		/// </summary>
		private Task<bool> _initializeTask;
		/// <summary>
		/// Starts false and is set only in Buy and Recover when the main service yields a null
		/// Purchase; no path sets it back.
		/// </summary>
		private bool _fallbackMode;

		private IPaymentService<TExtra> PaymentService => _fallbackMode ? _fallbackPaymentService : _mainPaymentService;

		public CompositePaymentService(IPaymentService<TExtra> mainPaymentService, IPaymentService<TExtra> fallbackPaymentService)
		{
			_mainPaymentService = mainPaymentService;
			_fallbackPaymentService = fallbackPaymentService;
		}

		public PurchaseType PurchaseType => _fallbackMode ? _fallbackPaymentService.PurchaseType : _mainPaymentService.PurchaseType;

		/// <summary>
		/// True if either service can act, even while the other one is selected.
		/// </summary>
		public bool CanMakePayments => _mainPaymentService.CanMakePayments || _fallbackPaymentService.CanMakePayments;
		public bool AreSubscriptionsSupported => _mainPaymentService.AreSubscriptionsSupported || _fallbackPaymentService.AreSubscriptionsSupported;

		/// <summary>
		/// Each handler is added to and removed from both services, so it keeps firing after the
		/// mode flips.
		/// </summary>
		public event Action<IPayment<TExtra>> Purchased
		{
			add
			{
				_mainPaymentService.Purchased += value;
				_fallbackPaymentService.Purchased += value;
			}
			remove
			{
				_mainPaymentService.Purchased -= value;
				_fallbackPaymentService.Purchased -= value;
			}
		}

		public event Action<IPayment<TExtra>> PurchaseFailed
		{
			add
			{
				_mainPaymentService.PurchaseFailed += value;
				_fallbackPaymentService.PurchaseFailed += value;
			}
			remove
			{
				_mainPaymentService.PurchaseFailed -= value;
				_fallbackPaymentService.PurchaseFailed -= value;
			}
		}

		public event Action<IPayment<TExtra>> PurchaseRecoveryStarted
		{
			add
			{
				_mainPaymentService.PurchaseRecoveryStarted += value;
				_fallbackPaymentService.PurchaseRecoveryStarted += value;
			}
			remove
			{
				_mainPaymentService.PurchaseRecoveryStarted -= value;
				_fallbackPaymentService.PurchaseRecoveryStarted -= value;
			}
		}

		public event Action<IPayment<TExtra>> PurchaseRecovered
		{
			add
			{
				_mainPaymentService.PurchaseRecovered += value;
				_fallbackPaymentService.PurchaseRecovered += value;
			}
			remove
			{
				_mainPaymentService.PurchaseRecovered -= value;
				_fallbackPaymentService.PurchaseRecovered -= value;
			}
		}

		public event Action<IPayment<TExtra>> PurchaseRecoverFailed
		{
			add
			{
				_mainPaymentService.PurchaseRecoverFailed += value;
				_fallbackPaymentService.PurchaseRecoverFailed += value;
			}
			remove
			{
				_mainPaymentService.PurchaseRecoverFailed -= value;
				_fallbackPaymentService.PurchaseRecoverFailed -= value;
			}
		}

		public event Action<string> PurchaseRequested
		{
			add
			{
				_mainPaymentService.PurchaseRequested += value;
				_fallbackPaymentService.PurchaseRequested += value;
			}
			remove
			{
				_mainPaymentService.PurchaseRequested -= value;
				_fallbackPaymentService.PurchaseRequested -= value;
			}
		}

		public event RequestingRecoveryDelegate RequestingRecovery
		{
			add
			{
				_mainPaymentService.RequestingRecovery += value;
				_fallbackPaymentService.RequestingRecovery += value;
			}
			remove
			{
				_mainPaymentService.RequestingRecovery -= value;
				_fallbackPaymentService.RequestingRecovery -= value;
			}
		}

		public Task<bool> Initialize()
		{
			// Returns the first call's task to every later caller.
			return _initializeTask ?? (_initializeTask = InitializeInternal());
		}

		private async Task<bool> InitializeInternal()
		{
			// Both operands are awaited in order, main first. The non-short-circuit | also
			// initializes the fallback when the main succeeds, and the result is true if either
			// returns true, e.g. true | false gives true.
			return await _mainPaymentService.Initialize() | await _fallbackPaymentService.Initialize();
		}

		public async Task<IPayment<TExtra>> Buy(string productName, TExtra extra)
		{
			return await Buy(
				productName,
				extra,
				(p, e) => _mainPaymentService.Buy(p, e),
				(p, e) => _fallbackPaymentService.Buy(p, e));
		}

		public async Task<IPayment<TExtra>> BuyPending(string productName, TExtra extra)
		{
			return await Buy(productName, extra,
				(p, e) => _mainPaymentService.BuyPending(p, e),
				(p, e) => _fallbackPaymentService.BuyPending(p, e));
		}

		public IEnumerable<string> GetPendingPurchases()
		{
			// Reads the mode without awaiting Initialize, so before any switch it asks the main
			// service.
			return _fallbackMode ? _fallbackPaymentService.GetPendingPurchases() : _mainPaymentService.GetPendingPurchases();
		}

		/// <summary>
		/// Shared path for Buy and BuyPending; the delegates choose which method of each service is
		/// called, so the switching rule exists once.
		/// </summary>
		private async Task<IPayment<TExtra>> Buy(string productName, TExtra extra, Func<string, TExtra, Task<IPayment<TExtra>>> mainPaymentServiceBuyFunc, Func<string, TExtra, Task<IPayment<TExtra>>> fallbackPaymentServiceBuyFunc)
		{
			await Initialize();

			if (!_fallbackMode)
			{
				IPayment<TExtra> payment = await mainPaymentServiceBuyFunc(productName, extra);

				// A null Purchase means the main service is not available. The mode flips
				// permanently, and the same product and extra are retried on the fallback below. A
				// non-null Purchase is returned whatever its Error.
				if (payment.Purchase == null)
				{
					Log.Info("Main payment service not available. Switching to fallback payment service.");

					_fallbackMode = true;
				}
				else
				{
					return payment;
				}
			}

			return await fallbackPaymentServiceBuyFunc(productName, extra);
		}

		public async Task<IPayment<TExtra>> Recover(string productName, Func<IPayment<TExtra>, bool> condition)
		{
			await Initialize();

			if (!_fallbackMode)
			{
				IPayment<TExtra> payment = await _mainPaymentService.Recover(productName, condition);

				// Same rule as Buy: a null Purchase sends this and all later calls to the
				// fallback.
				if (payment.Purchase == null)
				{
					Log.Info("Main payment service not available for recovery. Switching to fallback payment service");

					_fallbackMode = true;
				}
				else
				{
					return payment;
				}
			}

			return await _fallbackPaymentService.Recover(productName, condition);
		}

		public async Task<IReadOnlyList<IPayment<TExtra>>> GetSubscriptions()
		{
			await Initialize();

			return await PaymentService.GetSubscriptions();
		}

		/// <summary>
		/// Runs both services regardless of mode, even when the first returns true, and reports
		/// true if either asks to retry.
		/// </summary>
		public async Task<bool> RunRecovery(CancellationToken token)
		{
			bool res1 = await _mainPaymentService.RunRecovery(token);
			bool res2 = await _fallbackPaymentService.RunRecovery(token);

			return res1 || res2;
		}

		public async Task<ProductAvailabilityResult> IsAvailable(string productName)
		{
			await Initialize();

			return await PaymentService.IsAvailable(productName);
		}

		public IEnumerable<TExtra> GetExtras(string productName)
		{
			return PaymentService.GetExtras(productName);
		}

		public async Task<bool> ForceSubscriptionRecovery(CancellationToken token)
		{
			bool res1 = await _mainPaymentService.ForceSubscriptionRecovery(token);
			bool res2 = await _fallbackPaymentService.ForceSubscriptionRecovery(token);

			return res1 || res2;
		}

		public void Dispose()
		{
			_mainPaymentService.Dispose();
			_fallbackPaymentService.Dispose();
		}
	}
}
