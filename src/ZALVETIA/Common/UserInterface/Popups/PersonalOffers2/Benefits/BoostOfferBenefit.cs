/*
 * IOfferBenefit whose get-only properties carry a boost type and a map from int keys to boost
 * indicator UI controls. The constructor stores the given dictionary reference without copying it.
 */
using System.Collections.Generic;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.UserInterface.BoostMode.Indicator;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits
{
    public class BoostOfferBenefit : IOfferBenefit
    {
        public IDictionary<int, BoostIndicatorBaseUiControl> BoostUiControls { get; }
        public BoostType Type { get; }

        public BoostOfferBenefit(IDictionary<int, BoostIndicatorBaseUiControl> uiControls, BoostType type)
        {
            this.BoostUiControls = uiControls;
            this.Type = type;
        }
    }
}
