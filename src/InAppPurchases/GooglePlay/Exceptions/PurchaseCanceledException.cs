/*
 * Exceptions for billing responses that are not Ok. The base type keeps the BillingClientResult
 * and appends its ToString to the message. The canceled and already-owned subclasses let
 * GooglePlayPurchaseService handle those cases before the general one.
 */
using InAppPurchases.GooglePlay.Adapters;

namespace InAppPurchases.GooglePlay.Exceptions
{
    public class PurchaseResponseException : BillingException
    {
        public readonly BillingClientResult Result;

        public PurchaseResponseException(string message, BillingClientResult result) 
            : base($"{message}. BillingResult={result}")
        {
            Result = result;
        }
    }
    
    public class PurchaseCanceledException : PurchaseResponseException
    {
        public PurchaseCanceledException(string message, BillingClientResult result)
            : base(message, result)
        {
        }
    }
    
    public class PurchaseAlreadyOwnedException : PurchaseResponseException
    {
        public PurchaseAlreadyOwnedException(string message, BillingClientResult result) 
            : base(message, result)
        {
        }
    }
}
