// Stands in for Android.BillingClient.Api.PurchaseState: whether a purchase is paid.
namespace Android.BillingClient.Api
{
    public enum PurchaseState
    {
        UnspecifiedState = 0,
        Purchased = 1,
        Pending = 2,
    }
}
