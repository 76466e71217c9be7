/*
 * Exceptions for billing failures; SkuDetailException derives from BillingException, so catching
 * BillingException also catches SKU-detail errors, and each type can wrap an inner cause.
 */
using System;

namespace InAppPurchases.GooglePlay
{
    public class BillingException : Exception
    {
        public BillingException(string message) : base(message) { }

        public BillingException(string message, Exception inner) : base(message, inner) { }
    }

    public class SkuDetailException : BillingException
    {
        public SkuDetailException(string message) : base(message) { }

        public SkuDetailException(string message, Exception inner) : base(message, inner) { }
    }
}
