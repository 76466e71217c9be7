/*
 * Holds the state of one purchase attempt for a product: an extra payload, the store purchase once
 * there is one, and the verify, error and warning results. The typed purchase is exposed through
 * the interface as the base Purchase. Members that read it fall back to defaults when it is null.
 */
using System.Collections.Generic;
using System.Text;

namespace InAppPurchases
{
	using System;

	public class Payment<TPurchase, TExtra> : IPayment<TExtra>
		where TPurchase : Purchase
		where TExtra : class, new()
	{
		public string PaymentId;
		public TPurchase Purchase;
		public long PurchaseTimestamp;
		public bool IsRecovery;

		public Payment(string productName, TExtra extra)
		{
			// Each payment gets a new GUID in the 32-hex-digit "N" form, without hyphens.
			PaymentId = Guid.NewGuid().ToString("N");
			ProductName = productName;
			Extra = extra;
		}

		public string ProductName { get; set; }
		Purchase IPayment<TExtra>.Purchase => Purchase;
		public PurchaseType PurchaseType => Purchase?.PurchaseType ?? PurchaseType.Unknown;
		public TExtra Extra { get; set; }
		public VerifyStatus VerifyStatus { get; set; }
		public PaymentError Error { get; set; }
		public string ErrorDescription { get; set; }
		public PaymentWarning Warning { get; set; }
		public string WarningDescription { get; set; }

		public IDictionary<string, string> GetValidationValues()
		{
			// An empty dictionary rather than null when no purchase is attached.
			return Purchase != null ? Purchase.GetValues() : new Dictionary<string, string>();
		}

		public override string ToString()
		{
			var b = new StringBuilder();

			b.AppendFormat("ProductName: {0}", ProductName);
			b.AppendFormat(", VerifyStatus: {0}", VerifyStatus);
			b.Append(", Extra: [");
			b.Append(Extra);
			b.Append("]");
			b.Append(", Purchase: [");
			if (Purchase != null)
			{
				b.Append(Purchase);
			}
			else
			{
				b.Append("(null)");
			}
			b.Append("]");

			// The error and warning parts are written only when set, and their descriptions only
			// when non-empty.
			if (Error != PaymentError.None)
			{
				b.AppendFormat(", Error: {0}", Error);

				if (!string.IsNullOrEmpty(ErrorDescription))
				{
					b.AppendFormat(", ErrorDescription: \"{0}\"", ErrorDescription);
				}
			}

			if (Warning != PaymentWarning.None)
			{
				b.AppendFormat(", Warning: {0}", Warning);

				if (!string.IsNullOrEmpty(WarningDescription))
				{
					b.AppendFormat(", WarningDescription: \"{0}\"", WarningDescription);
				}
			}

			return b.ToString();
		}
	}
}
