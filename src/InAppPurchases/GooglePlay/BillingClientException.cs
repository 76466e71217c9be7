/*
 * Exception type for billing client failures, thrown for example when the billing service
 * connection cannot be set up. It offers the three standard constructors.
 */
using System;

namespace InAppPurchases.GooglePlay
{
    public class BillingClientException : Exception
    {
        public BillingClientException()
        {
        }

        public BillingClientException(string message)
            : base(message)
        {
        }

        public BillingClientException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
