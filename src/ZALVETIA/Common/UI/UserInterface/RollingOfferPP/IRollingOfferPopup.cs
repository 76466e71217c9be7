/*
 * Extends the rolling offer base with setters for benefits, coin amount, cost, second and third
 * prices, an int state, and a background refresh.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.UserInterface.Progress;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.RollingOfferPP
{
    public interface IRollingOfferPopup : IRollingOfferBase
    {
        void AddBenefits(List<IBenefitIconState> benefits);
        void SetCoinsValue(double amountOfCoins);
        void SetCost(double cost);
        void SetFakeCost(double secondPrice, double thirdPrice);
        void SetState(int state);
        void UpdateBackground();
    }
}
