/*
 * Coupon inbox manager that joins the generic inbox item contract for BaseCouponEntity with a tick
 * handler and the Updated event. Gifts go out either to raw receiver ids tagged with a
 * SenderSnType or to IGameFriend objects, both passed as params arrays. A received gift is
 * collected by its coupon token.
 */
using System.Threading.Tasks;
using ZALVETIA.Common.UI.Model.Inbox;
using Monosyne;
using Slots.Common.API.Model.Coupons;
using Slots.Common.Entities.Inbox;
using Slots.Common.Entities.Inbox.Coupons;
using Slots.Common.Friends;

namespace ZALVETIA.Common.Model.Inbox.ItemManagers
{
    public interface ICouponsManager : IInboxItemsManager<BaseCouponEntity>, IHandleableTick, IHavingUpdateInboxItemManager
    {
        Task<Unit> SendGiftAsync(CouponType giftType, SenderSnType senderSnType, params string[] receiverIds);
        Task<Unit> SendGiftAsync(CouponType giftType, params IGameFriend[] friendReceivers);
        Task<InboxItemCollectionResult> CollectGiftAsync(string couponToken);
    }
}
