/*
 * Pending invite inbox item contract: avatar holder state, level, trimmed name, a user avatar from
 * an IUser, a social badge chosen by friendship type and profile flag, and the user's invite
 * choice.
 */
using System;
using Slots.Common;
using Slots.Common.API;
using Slots.Common.Authentication;
using ZALVETIA.Common.Model.TelraniaSocialNetwork;
using ZALVETIA.Common.UserInterface.UserCenter.Inbox;
using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public interface IPendingInviteUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        void SetAvaHolderState(InboxAvatarHolderState value);
        void SetLevel(int value);
        void SetPendingInviteChoice(UserChoiseState choiceState);
        void SetSocialBadgeState(FriendshipEstablishingType friendshipType, bool userWithProfile);
        void SetTrimmedNameTextArial(string value);
        void SetupUserAvatar(IUser internalUser);
    }
}
