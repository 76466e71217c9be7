/*
 * Lists the places the treasure hunt payment page can be opened from.
 */
namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.PaymentPage
{
    public enum TreasureHuntPaymentPageReferrer
    {
        ProgressPanelInMachine,

        Board,

        OutOfWheelsPopup,

        Trigger
    }
}
