/*
 * Tracks at most one payment for the main purchase flow and one for the recovery flow, each set
 * and cleared on its own.
 */
namespace InAppPurchases
{
	public class PaymentContext<TPurchase, TExtra>
		where TPurchase : Purchase
		where TExtra : class, new()
	{
		private Payment<TPurchase, TExtra> _mainFlowPayment;
		private Payment<TPurchase, TExtra> _recoveryFlowPayment;

		public Payment<TPurchase, TExtra> MainFlowPayment => _mainFlowPayment;

		public Payment<TPurchase, TExtra> RecoveryFlowPayment => _recoveryFlowPayment;

		public void CaptureMainFlow(Payment<TPurchase, TExtra> payment)
		{
			// Overwrites any payment already captured without checking the slot.
			_mainFlowPayment = payment;
		}

		public void ReleaseMainFlow()
		{
			_mainFlowPayment = null;
		}

		public void CaptureRecoveryFlow(Payment<TPurchase, TExtra> payment)
		{
			_recoveryFlowPayment = payment;
		}

		public void ReleaseRecoveryFlow()
		{
			_recoveryFlowPayment = null;
		}
	}
}
