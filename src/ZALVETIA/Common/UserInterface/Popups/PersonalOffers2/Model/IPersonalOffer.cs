/*
 * Extends a personal offer's inbox info with an asset key, a payment page, an end time and a
 * take-or-leave flag.
 */
using System;
using Slots.Common.Entities.Inbox;
using Slots.Common.API.Model.Payments;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Model
{
    public interface IPersonalOffer : IPersonalOfferInboxInfo
    {
        string AssetKey { get; }
        PaymentPage<object> PaymentPage { get; }
        DateTime EndTime { get; }
        bool TakeOrLeave { get; }
    }
}
