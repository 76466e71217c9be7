/*
 * Infinity challenge gift popup: a disposable popup with a Unit result that supports back
 * navigation and orientation changes. It shows a friends amount and raises GiftButtonClicked.
 */
using System;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.Challenges.Infinity
{
    public interface IInfinityChallengeGiftPopup :
        IPopupV3<Unit>,
        IContentViewWithResult<Unit>,
        IContentView,
        IDisposable,
        INavigationBackSupport,
        IChangeOrientationSupport
    {
        event Action GiftButtonClicked;
        void SetFriendsAmount(int friendsAmount);
    }
}
