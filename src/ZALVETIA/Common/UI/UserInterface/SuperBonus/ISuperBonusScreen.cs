/*
 * Declares the contract for the super bonus wheel screen, a content view that completes with a
 * Unit result. Controllers drive it through state-changing methods, several of them asynchronous
 * and taking a cancellation token, and hear about player input and other moments through
 * parameterless events such as PlayClicked and BallStopped. Properties expose placeholder nodes,
 * the reel and dice sector arrays and the benefit icons control, so callers can place their own
 * content on the screen.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.Model.BenefitIcons;
using ZALVETIA.Common.Model.SuperBonus;
using ZALVETIA.Common.UI.Model.SuperBonus;
using ZALVETIA.Common.UserInterface.BenefitIcons;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Managers.TotalRewardSocial;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.SuperBonus
{
    public interface ISuperBonusScreen : IContentViewWithResult<Unit>
    {
        event Action Canceled;
        
        event Action PlayClicked;

        event Action CollectClicked;

        event Action SpinAgainClicked;

        event Action NoThanksClicked;
        event Action SpinNowClicked;

        event Action CloseClicked;

        event Action BallStopped;

        event Action InfoButtonClicked;

        /// <summary>
        /// Settable from outside, so the golden wheel mode and the max wedge data are handed to the
        /// screen by its caller rather than worked out by the screen.
        /// </summary>
        bool IsGoldenWheelMode { get; set; }

        MaxWedgesData MaxWedgesData { get; set; }

        ContainerNode CoinsAnimationPlaceholder { get; }

        ContainerNode DiceAnimationPlaceholder { get; }

        ReelSector[] ReelSectors { get; }

        DiceSector[] DiceSectors { get; }
        BenefitIconsUiControl BenefitIconsUiControl { get; }

        Task NotifyNewSectorsAsync();

        void HideBallAndGlow();

        /// <summary>
        /// The longer overload passes the maximum win, the purchase price and whether the tier
        /// panel is shown; the shorter one takes only the token.
        /// </summary>
        Task GoToSBRPurchaseStateAsync(double maxWin, double sbrPrice, bool showTierPanel, CancellationToken cancellationToken);

        Task GoToSBRPurchaseStateAsync(CancellationToken cancellationToken);

        void FinishWithSegment(SuperBonusWinInfo winInfo);

        void GoToOneMinuteDelayState();

        void GoToSpinAgainShowState();

        void GoToSBRecoveryState(CancellationToken disposeToken);

        void GoToSuperBonusSpinNowState();

        /// <summary>
        /// Three stop methods exist side by side (normal, respin and golden), and the caller
        /// chooses the one that matches the current spin.
        /// </summary>
        void StopBallNormal();

        void StopBallRespin();

        void StopBallGolden();

        void ReSubscribeInfoButtonClick();

        void SetSuperBonusWheelBackground();

        void AddBenefitIcons(BenefitIconsUiControl benefitIcons);

        Task SelectTierAsync(TrsStatusType tier, CancellationToken disposeToken);

        /// <summary>
        /// forceClose and isRecovery let the same call finish the golden wheel animations on a
        /// normal path, on a forced close or during recovery.
        /// </summary>
        Task FinishGoldenWheelAnimations(CancellationToken disposeToken, bool forceClose, bool isRecovery);

        Task ChangeSpinForState(CancellationToken disposeToken);

        Task GoldenWedgeAddedAnimation(CancellationToken disposeToken);

        void GoldenWedgeTextAddedStateDisappear();

        void GoToGoldenWheelSpinNowState();

        void StartRoulette();

        void DiceAppearSoundOn();

        Task InitializeGWInfo();

        Task OutroSB();

        Task GoToGoldenWheelOnlyState();

        void DelayCoinsSound();

    }
}
