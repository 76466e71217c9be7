/*
 * Joins a challenge container and container root with disposal, a count of achieved rewards, a
 * shown flag, and navigation that is set up with an executor and can later be disabled.
 */
using System;
using ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.ChallengeShowroom
{
    public interface IRewardChallengeContainer : IChallengeContainer, IContainerRoot, IDisposable
    {
        int CountAchievedRewards { get; }
        bool IsShown { get; }

        void InitializeNavigation(INavigationAndLoadingControl rewardNavigationExecutor);
        void DisableNavigation();
    }
}
