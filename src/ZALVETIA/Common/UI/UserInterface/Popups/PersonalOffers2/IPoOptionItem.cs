/*
 * Disposable personal-offer option item that wraps a UI control and an option, fills in benefits
 * and raises AcceptOfferClicked with that option.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UI.Model.Promotions;
using ZALVETIA.Common.UserInterface.BoostMode.Indicator;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Payments;
using Slots.Common.MachinePurchase;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2
{
    public interface IPoOptionItem : IDisposable
    {
        UiControl UiControl { get; }

        Option<object> Option { get; }

        /// <summary>
        /// Benefit states arrive as a function rather than a list, so they are built only when the
        /// item invokes it. The option number, total count and icon limit come as plain ints.
        /// </summary>
        void PostInitialize(Option<object> option, IBenefitsController benefitsController,
            IBenefitsTooltipController tooltipController, Func<IList<IBenefitIconState>> buildBenefitsFunc,
            ContainerNode tooltipHolder, int optionNumber, int totalOptionsCount, int showIconsLimit, bool withTitle);
        
        void ShowRewardBenefits();

        event Action<Option<object>> AcceptOfferClicked;

        void BoostBenefitUpdate(BoostIndicatorBaseUiControl uiControl, ZALVETIA.Common.Model.BoostMode.Model.BoostType boostType);

        void InitBenefitWidget(IMachineFeaturesBenefitWidgetFactory widgetFactory);
    }
}
