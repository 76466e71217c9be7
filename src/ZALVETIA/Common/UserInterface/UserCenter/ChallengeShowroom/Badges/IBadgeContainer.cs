using ZALVETIA.Common.UserInterface.Factory;
using System;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.Badges
{
    /// <summary>
    /// Badge view that raises Clicked when pressed.
    /// </summary>
    public interface IBadgeContainer : IImageContainer, IDisposable, IContainerRoot
    {
        event System.Action Clicked;

        //Some Badges images can be reused for different years. 
        //If this is not old badge container we are safe with this address prefixes (different for different years).
        bool IsOldBadge { get; }

        /// <summary>
        /// Hides the reward info, so only the badge remains.
        /// </summary>
        void HideRewardInfo();
        void ShowShine();
    }
}
