/*
 * Disposable album top panel. It raises events for the close, info, menu and star converter
 * buttons, and exposes the background, cover, menu and tooltip nodes plus the owning Game. It
 * holds write-only values for spares count, star converter reward, reward and group name. Its
 * methods animate or set state for the star balance capsule, cover, background, reward and
 * multiplier badges, and the spares button timer. Three of these return Tasks and take a
 * cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.TopPanel
{
    public interface IAlbumTopPanelUiControl : IDisposable
    {
        event Action CloseButtonClicked;
        event Action InfoButtonClicked;
        event Action MenuButtonClicked;
        event Action StarConverterButtonClicked;

        Game ControlGame { get; }
        
        ContainerNode BackgroundNode { get; }
        ContainerNode CoverNode { get; }
        ContainerNode MenuPlaceholder { get; }
        ContainerNode TooltipPlaceHolder { get; }

        void SetStarBalanceInCapsule(int starBalance);

        Task ShowCoverAsync(CancellationToken cancellationToken);
        
        /// <summary>
        /// Write-only setters, so callers cannot read these values back through this type.
        /// </summary>
        int SparesCount { set; }
        double StarConverterReward { set; }
        long Reward { set; }
        string GroupName { set; }

        /// <summary>
        /// IsInTimerState is the only state flag callers can read here.
        /// </summary>
        bool IsInTimerState { get;  }
            
        void StarConverterSparesTimeLeft(TimeSpan timeSpan);
        void SetTotalItemsCount(int cardCount, int collectedCardCount);
        void ShowMultiplierBadgeValue(int rewardMultiplier);
        void ShowRewardBadge();
        void HideRewardBadge();
        void StartStarConverterIconAnimation();
        void HideCoverState();
        void SetMultiplierBadgeState(bool badgeVisible);
        void SetSparesButtonState(bool isEnabled);
        void FinishTimerOnSparesButton();
        void SetSparesTimerState();
        /// <summary>
        /// A void StarConverterCapsuleAnimation sits beside the awaitable StarConverterCapsuleAnim
        /// below; only the latter can be awaited or cancelled.
        /// </summary>
        void StarConverterCapsuleAnimation();
        void SetAlbumStateLogo();
        void UpdateCapsuleState(bool isCompleted);
        /// <summary>
        /// ShowBackgroundWithoutAnimation and ShowStarIconWithoutAnimation are synchronous calls
        /// that take no animation flag.
        /// </summary>
        Task ShowBgStateAndCounterAsync(bool withInitAnimation, CancellationToken cancellationToken);
        void ShowBackgroundWithoutAnimation();
        void ShowStarIconWithoutAnimation();
        void ShowStarConverterLockAnimation();
        void PrepareStarConverterStateControls();
        void PrepareIconsForStarConverter();
        Task StarConverterCapsuleAnim(CancellationToken cancellationToken);
    }
}
