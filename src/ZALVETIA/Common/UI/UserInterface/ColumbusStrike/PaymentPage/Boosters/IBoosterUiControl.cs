/*
 * Booster control that takes a long amount through SetAmount.
 */
namespace ZALVETIA.Common.UI.UserInterface.ColumbusStrike.PaymentPage.Boosters
{
    public interface IBoosterUiControl
    {
        void SetAmount(long amount);
    }
}
