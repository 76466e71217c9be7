/*
 * Declares the showroom popup, which returns Unit. It also implements
 * INavigationAndLoadingControl, the type IGroupContent.InitializeData takes. It raises events for
 * rewards and badges tab clicks, challenge tab changes, a tab-shown flag and total reward counts
 * keyed by tab string. A caller sets its challenge container and may hide the badges tab.
 */
using System;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;
using Monosyne;
using ZALVETIA.Common.Model.UserCenter.ChallengeShowroom;
using ZALVETIA.Common.UI.UserInterface.UserCenter.ChallengeShowroom;

namespace ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom
{
    public interface IShowroomPopup : IPopupV3<Unit>, IChangeOrientationSupport, INavigationBackSupport, INavigationAndLoadingControl
    {
        event Action<RewardsTabType>        RewardsTabButtonClicked;
        event Action<BadgesTabType>         BadgesTabButtonClicked;
        event Action<string>                ChallengeTabChanged;
        event Action<string, bool>          ChallengeTabShown;
        event Action<string, int>           RewardsTotalCountChanged;

        void HideBadgesTab();
        void SetChallengeContainer(IRewardChallengeContainer challengeContainer);
    }
}
