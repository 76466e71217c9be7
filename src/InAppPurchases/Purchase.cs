/*
 * Base class for a store purchase. Subclasses supply validity, purchase type, identifying keys and
 * a value map. Shared fields hold the name, status, error and subscription details. IsSame
 * compares purchases by those keys, and ToString formats a short summary.
 */
using System.Collections.Generic;
using System.Text;

namespace InAppPurchases
{
    public abstract class Purchase
    {
        public abstract bool IsValid { get; }

        public abstract PurchaseType PurchaseType { get; }        

        public abstract string[] GetUniqueKeys();

        public abstract IDictionary<string, string> GetValues();

        /// <summary>
        /// True for the same reference. Otherwise every key from this purchase's GetUniqueKeys must
        /// be present in both value maps with ordinally equal values. For example, keys ["id"] with
        /// this {id:"1"} and other {id:"1", x:"2"} give true. An empty key array matches any
        /// non-null purchase.
        /// </summary>
        public virtual bool IsSame(Purchase other)
        {
            if (other == null)
                return false;

            if (this == other)
                return true;

            var keys = GetUniqueKeys();
            var thisValues = GetValues();
            var othreValues = other.GetValues();

            for (var i = 0; i < keys.Length; i++)
            {
                var key = keys[i];

                if (!thisValues.ContainsKey(key) || !othreValues.ContainsKey(key))
                    return false;

                if (!string.Equals(thisValues[key], othreValues[key]))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing in the base class; subclasses may copy fresher store data from other.
        /// </summary>
        public virtual void Update(Purchase other)
        {
            
        }

        public string ProductName;
        public PurchaseStatus Status;
        public PurchaseError Error;
        public string ErrorDescription;
        public string UserFriendlyError;
        public SkuType SkuType;
        public bool AutoRenewableSubscription;

        public override string ToString()
        {
            var sb = new StringBuilder();

            sb.AppendFormat("ProductName: {0}", ProductName);
            sb.AppendFormat(", PurchaseStatus: {0}", Status);

            // Error details are appended only when there is an error, and the description only
            // when it is non-empty.
            if (Error != PurchaseError.None)
            {
                sb.AppendFormat(", Error: {0}", Error);
                if (!string.IsNullOrEmpty(ErrorDescription))
                    sb.AppendFormat(", ErrorDescription: \"{0}\"", ErrorDescription);
            }

            return sb.ToString();
        }
    }
}
