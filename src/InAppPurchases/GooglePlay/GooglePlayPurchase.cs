using System.Collections.Generic;
using System.Text;

namespace InAppPurchases.GooglePlay
{
    public class GooglePlayPurchase : Purchase
    {
        // The OrderId is the order identifier for the purchase.
        // Important: If the purchase is from a licensed tester, the payment provider associates with the order a static string
        // that starts with “GPA.”. If you detect this string for a purchase, you should not deliver the in-app item or subscription.
        public string OrderId;
        public string PurchaseOriginalJson;
        public string PurchaseSignature;
        public string PurchaseToken;

        internal GooglePlayPurchase()
        {
        }

        public override PurchaseType PurchaseType => PurchaseType.GooglePlay;
        /// <summary>
        /// Valid only when the JSON, signature and token are all non-empty, since server-side
        /// checks need them.
        /// </summary>
        public override bool IsValid => !string.IsNullOrEmpty(PurchaseOriginalJson) && !string.IsNullOrEmpty(PurchaseSignature) && !string.IsNullOrEmpty(PurchaseToken);

        /// <summary>
        /// These keys match those GetValues puts in, and name the data sent for server-side
        /// verification.
        /// </summary>
        public override string[] GetUniqueKeys()
        {
            return new[] {"signedData", "signature"};
        }

        public override IDictionary<string, string> GetValues()
        {
            var result = new Dictionary<string, string>();
            result.Add("signedData", PurchaseOriginalJson);
            result.Add("signature", PurchaseSignature);
            return result;
        }

        /// <summary>
        /// The token and order id are left out of this text.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(base.ToString());

            if (!string.IsNullOrEmpty(PurchaseOriginalJson))
            {
                sb.AppendFormat(", PurchaseOriginalJson: {0}", PurchaseOriginalJson);
            }

            if (!string.IsNullOrEmpty(PurchaseSignature))
            {
                sb.AppendFormat(", PurchaseSignature: {0}", PurchaseSignature);
            }

            return sb.ToString();
        }
    }
}
