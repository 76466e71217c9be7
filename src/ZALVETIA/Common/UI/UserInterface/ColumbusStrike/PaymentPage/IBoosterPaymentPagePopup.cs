/*
 * Booster payment popup: a disposable popup whose result is a BuyBoosterResult, supporting back
 * navigation and orientation changes. It raises BuyBtnClicked, takes an amount, coins and a double
 * cost, and receives a BenefitIconsUiControl to add.
 */
using System;
using ZALVETIA.Common.UserInterface.BenefitIcons;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.ColumbusStrike.PaymentPage
{
	public interface IBoosterPaymentPagePopup :
		IPopupV3<BuyBoosterResult>,
		IContentViewWithResult<BuyBoosterResult>,
		IContentView,
		IDisposable,
		INavigationBackSupport,
		IChangeOrientationSupport
    {
        event Action BuyBtnClicked;

        void SetAmount(long amount);
        void SetCoinsAmount(long coinsAmount);
        void SetCost(double cost);
        void AddBenefitIcons(BenefitIconsUiControl benefitIcons);
    }
}
