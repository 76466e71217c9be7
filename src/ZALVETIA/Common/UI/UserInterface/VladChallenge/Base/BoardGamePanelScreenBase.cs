/*
 * Base for the board game panel popups. It owns a countdown whose ticks are turned into time
 * strings and passed to the derived class's SetTimeText, an info-tooltip controller, and an
 * optional promotion countdown. Every button, reward, board-count and skip-card view is left to
 * abstract members. Closing is raised as an event, and disposal tears down the timers and the
 * tooltip controller before the base popup is disposed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.VladChallenge.BoardUI.InfoTooltip;
using ZALVETIA.Common.UserInterface.Challenges;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using ZALVETIA.Common.UI.UserInterface.BoardGames.Board;
using Slots.Common.StagesBase;
using Slots.Common.Timer;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.UserInterface.VladChallenge.Base
{
    public abstract class BoardGamePanelScreenBase : PopupV3Layout<InfinityChallengeBoardCloseParams>, IBoardPanelScreen
    {
        private readonly CountdownWrapper _countdownWrapper;
        protected readonly IBoardGameInfoTooltipControler GameInfoTooltipController;
        /// <summary>
        /// Assigned by derived classes when needed; it may stay null, which is why
        /// StopPromotionTimer uses a null-conditional call.
        /// </summary>
        protected CountdownWrapper PromoCountdownWrapper;
        public abstract ControlNode BoardHolder { get; }
        public abstract void EnableAllButtons();
        public abstract void DisableAllButtons();
        public abstract void UpdateSkipMissionCardsCount(int cardsCount);
        public abstract void LockedSpinTooltipEnabled(bool enabled);
        public abstract void ShowRollButton(bool hasNotCompletedMission);
        public abstract void HideRollButton();
        public abstract void UpdateMultiplierPromoTimer(DateTime endTime, double multiplier);
        public override OrientationInPortrait OrientationInPortrait => OrientationInPortrait.PhoneVertical;
        public virtual event Action RollButtonClicked;
        public virtual event Action TutorialButtonClicked;
        public event Action CloseButtonClicked;
        public virtual event Action BuySkipCardClicked;
        protected abstract void SetTimeText(IList<string> timeTexts);
        public abstract LinearLayoutGroupNode GrandRewardHolder { get; }
        public abstract LinearLayoutGroupNode BoardRewardHolder { get; }

        protected BoardGamePanelScreenBase(ContainerNode node, CountdownWrapper countdownWrapper, IBoardGameInfoTooltipControler gameInfoTooltipController) : base(node)
        {
            _countdownWrapper = countdownWrapper;
            GameInfoTooltipController = gameInfoTooltipController;
        }

        public void ShowInformationTooltip()
        {
            GameInfoTooltipController.ShowAsync();
        }

        /// <summary>
        /// Does not call base.Close, so the popup only closes if a subscriber to CloseButtonClicked
        /// handles it. With no subscriber, nothing happens.
        /// </summary>
        public override void Close()
        {
            CloseButtonClicked?.Invoke();
        }

        protected void InitCoinsRewardFor(AbstractTextRendererNode textField, double coins)
        {
            textField.TextRenderer.Text = TypeExtensions.ToShortenedString(coins, 4, 2);
        }

        protected void StartTimer(DateTime remainingTime)
        {
            // Each countdown callback converts its delta into display strings through
            // ChallengesHelper and hands them to the abstract SetTimeText. This is how derived
            // screens render the timer without owning the countdown.
            _countdownWrapper.Initialize((delta) => { SetTimeText(ChallengesHelper.GetTimeTexts(delta)); }, remainingTime);
        }

        protected void StopPromotionTimer()
        {
            PromoCountdownWrapper?.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // Both timers and the tooltip controller are disposed only on explicit disposal,
            // before the base popup releases its node.
            if (disposing)
            {
                _countdownWrapper.Dispose();
                GameInfoTooltipController.Dispose();
                StopPromotionTimer();
            }
            base.Dispose(disposing);
        }

        public abstract Task InitializeAsync(InfinityChallengeBoardPanelScreenParams initParams);

        public abstract void ShowSkipTooltip(bool show);
        public abstract void BuySkipCardRegularState();
        public abstract void BuySkipCardDefaultState();
        public abstract void BuySkipCardSaleState();
        public abstract void UpdateBuySkipCardPrice(double price);
        public abstract void SetCurrentBoardNumber(int number);
        public abstract void SetTotalBoardsCount(int boardsCount);
    }
}
