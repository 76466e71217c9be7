/*
 * Carries the data for a rolling offer: a read-only list of coin currency entries exposed as
 * PaymentPageInfo, and a mutable list of benefit icon states, both stored as passed in.
 */
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using Slots.Common.Lobby.Model.Payments;
using System.Collections.Generic;

namespace ZALVETIA.Common.UI.UserInterface.RollingOfferPP
{
    public class RollingOfferDataDto
    {
        public IReadOnlyList<CoinsCurrencyInfoWithBg> PaymentPageInfo { get; }
        public List<IBenefitIconState> Benefits { get; }
        public RollingOfferDataDto(
            IReadOnlyList<CoinsCurrencyInfoWithBg> currencyInfo,
            List<IBenefitIconState> benefits)
        {
            PaymentPageInfo = currencyInfo;
            Benefits = benefits;
        }
    }

}
