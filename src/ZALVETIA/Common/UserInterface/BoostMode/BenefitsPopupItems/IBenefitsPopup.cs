/*
 * Boost benefits popup contract that completes with a Unit result, raises buy and info click
 * events, sets a multiplier per feature and boost type, loads feature icons asynchronously from
 * boost info, and accepts a benefit icons control.
 */
using System;
using Monosyne;
using Monosyne.Scene.V3;
using ZALVETIA.Common.Model.BoostMode.Model;
using Slots.Common.API.Model.BoostMode;
using Slots.Common.StagesBase;
using ZALVETIA.Common.UserInterface.BenefitIcons;

namespace ZALVETIA.Common.UserInterface.BoostMode.BenefitsPopupItems
{
    public interface IBenefitsPopup : IContentViewWithResult<Unit>, IDisposable
    {
        event Action BuyButtonClicked;
        event Action InfoButtonClicked;

        void SetBenefitMultiplier(BoostableFeature feature, int multiplier, BoostType boostType);
        System.Threading.Tasks.Task SetBoostableFeatureIcon(BoostInfo boostInfo);
        void AddBenefitIcons(BenefitIconsUiControl benefitIcons);
    }
}
