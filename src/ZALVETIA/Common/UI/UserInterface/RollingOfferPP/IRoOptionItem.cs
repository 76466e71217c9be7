/*
 * Rolling offer option that takes benefit controllers, and then images keyed by background type, a
 * state, benefits, its position, quantity, cost and a buy callback.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using Slots.Common.Models;

namespace ZALVETIA.Common.UI.UserInterface.RollingOfferPP
{
    public interface IRoOptionItem
    {
        void AddBenefitControllers(IBenefitsController benefitsController, IBenefitsTooltipController tooltipController);

        void PostInitialize(IDictionary<BackgroundType, WebImageNode> images, RollingOfferStates state, List<IBenefitIconState> benefitsStates,
            int numberOfOptions, int index, double quantity, double cost, Action buyButtonClicked);
    }
}
