/*
 * Lists the counter kinds a payment page can show; Default is zero.
 */
namespace ZALVETIA.Common.UI.UserInterface.GenericPaymentPage
{
    public enum CounterType
    {
        Default,
        Timer,
        Multiplier
    }
}
