/*
 * Contract for a coins coupon inbox item: coin amount, collect button state, trimmed name, user
 * avatar and avatar holder state, and gift picture.
 */
using System;
using Monosyne;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API;
using Slots.Common.Authentication;
using ZALVETIA.Common.UserInterface.UserCenter.Inbox;
using Slots.Common.Entities.Inbox;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls.Coins
{
    public interface ICoinsCouponUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        void SetAvaHolderState(InboxAvatarHolderState value);

        void SetCoins(double value);

        void SetCollectButtonState(InboxItemState value);

        /// <summary>
        /// The friendship type and the profile flag together choose the social badge, and the
        /// badges can also be hidden through SocialBadgesHidden.
        /// </summary>
        void SetSocialBadgeState(FriendshipEstablishingType friendshipType, bool userWithProfile);

        void SetTrimmedNameTextArial(string value);

        void SetupUserAvatar(IUser internalUser);

        void UserAva_GiftPicture();

        bool SocialBadgesHidden { get; set; }
    }
}
