using System;
using System.Threading.Tasks;

namespace InAppPurchases
{
	/// <summary>
	/// Runs recovery of unsettled payments, on request and repeatedly while asked to retry.
	/// </summary>
	public interface IPaymentRecoveryService : IDisposable
	{
		Task Run(bool afterDelay = false);
	}
}
