// Stands in for Android.BillingClient.Api.IBillingClientStateListener: told of the billing service's connection.
namespace Android.BillingClient.Api
{
    public interface IBillingClientStateListener : Android.Runtime.IJavaObject
    {
        void OnBillingSetupFinished(BillingResult billingResult);

        void OnBillingServiceDisconnected();
    }
}
