/*
 * Java-backed callback objects that the BillingClient calls into; each one forwards the callback
 * to a C# event. The events start with empty handlers, so raising them never meets null when
 * nothing is subscribed.
 */
using System;
using Android.BillingClient.Api;

namespace InAppPurchases.GooglePlay.Adapters
{
    internal class BillingClientStateListener : Java.Lang.Object, IBillingClientStateListener
    {
        public event Action BillingServiceDisconnected = () => { };
        
        public event Action<BillingResult> BillingSetupFinished = _ => { };

        public void OnBillingServiceDisconnected()
        {
            BillingServiceDisconnected();
        }

        public void OnBillingSetupFinished(BillingResult billingResult)
        {
            BillingSetupFinished(billingResult);
        }
    }
    
    internal class PurchaseUpdatedListener : Java.Lang.Object, IPurchasesUpdatedListener
    {
        /// <summary>
        /// BillingClientAdapter.LaunchBillingFlow attaches and detaches a handler here for each
        /// launch.
        /// </summary>
        public event Action<BillingClientResult> PurchaseUpdated = _ => { };

        public void OnPurchasesUpdated(BillingResult billingResult, System.Collections.Generic.IList<global::Android.BillingClient.Api.Purchase> purchaseList)
        {
            PurchaseUpdated(new BillingClientResult(billingResult, purchaseList));
        }
    }
}
