/*
 * Declares a skip card purchase popup that resolves to a PurchasePopupResult and is fed with card
 * amount, cost, points, a coins icon and benefit icons.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.SkipCardPurchasePopup
{
    public interface ISkipCardPurchasePopup : Slots.Common.StagesBase.IPopupV3<PurchasePopupResult>
    {
        event Action BuyButtonClicked;

        void InitializeData(int cardsAmount, double cost, double spPoint);

        void SetCoins(Slots.Common.Screen.LayoutElementUiControlBase coinsIcon);

        void AddBenefitIcons(ZALVETIA.Common.UserInterface.BenefitIcons.BenefitIconsUiControl benefitIcons);
    }
}
