/*
 * Read-only recovery options: whether to repeat recovery while it asks to retry, and the wait
 * between runs in seconds.
 */
namespace InAppPurchases
{
	public class PaymentRecoverySettings
	{
		public readonly bool ContinuousRecoveryEnabled;
		public readonly int ContinuousRecoveryInterval;

		public PaymentRecoverySettings(bool continuousRecoveryEnabled, int continuousRecoveryInterval)
		{
			ContinuousRecoveryEnabled = continuousRecoveryEnabled;
			ContinuousRecoveryInterval = continuousRecoveryInterval;
		}
	}
}
