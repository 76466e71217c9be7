/*
 * Drives one challenge indicator widget. Initialize stores the challenge, registers for events and
 * wires the touch handlers, and InitState then pushes the challenge type into the indicator's
 * state machine, fills the progress bar and rebuilds the chest badge items. Swipes hide or show
 * the indicator, long touches raise LongClickAction, and a release without a horizontal drag
 * raises ClickAction. The toaster methods can show a different challenge for a while, run the
 * subclass toaster with the indicator swiped into view and disabled, and then restore the stored
 * challenge. _isShowMessageRunning stops swipes made for a toaster from changing
 * IsIndicatorSwipeHidden, and Dispose cancels pending image and badge loads.
 */
using ZALVETIA.Common.UI.UserInterface.Pet.Model;
using ZALVETIA.Common.Model.Challenges;
using ZALVETIA.Common.Model.Utils;
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.Challenges;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Input;
using Monosyne.Math;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Challenges;
using Slots.Common.API.Model.Collectibles;
using Slots.Common.CoinsFormating;
using Slots.Common.Events.Challenges;
using Slots.Common.Images;
using Slots.Common.Screen;
using Slots.Common.Utils;
using ZALVETIA.Common.UI.Animations.SkeletonAnimation;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Core.IO;
using ZALVETIA.Common.UI.Utils;

namespace ZALVETIA.Common.UI.UserInterface.Challenges
{
    public abstract class ChallengeIndicatorScreenBase : UiControl, IChallengesIndicatorScreen, IListener<ChallengeCenterWasClosedEvent>
    {
        private IChallengesImageManager _challengesImageManager;
        protected ChallengeInfo _challengeInfo;
        protected IEventAggregator _eventAggregator;
        private Animator _progressAnimator;
        /// <summary>
        /// Touch from the most recent MoveEvent; it is compared with the UpEvent touch to tell a
        /// drag from a click and is cleared after every release.
        /// </summary>
        private Monosyne.Input.Touch _beginTouch;
        /// <summary>
        /// True while ShowToasterInternalAsync runs, so its own show and re-hide swipes leave
        /// IsIndicatorSwipeHidden unchanged.
        /// </summary>
        private bool _isShowMessageRunning;
        protected CancellationToken CancellationToken;
        protected Func<CancellationToken, Task<LayoutElementUiControl>> AlbumSpecialItemBadgeFunc;
        /// <summary>
        /// Replaced on every InitToasterInfo call, so only the latest toaster's icon load can still
        /// complete.
        /// </summary>
        private CancellationTokenSource _tokenSourceLoadImage = new CancellationTokenSource();
        /// <summary>
        /// Shared by every badge creation and never replaced; it is cancelled only in Dispose.
        /// </summary>
        private CancellationTokenSource _tokenSourceSpecialItemCreation = new CancellationTokenSource();

        public Monosyne.Scene.V3.AbstractNode IndicatorNode => (AbstractNode)this;

        public virtual event Action<ChallengeType> ViewAvailableChallengeAction;

        public event Action<ChallengeType> ClickAction;

        public event Action<ChallengeType> LongClickAction;

        public abstract WidgetNode Indicator { get; }

        public bool IsIndicatorSwipeHidden { get; set; }

        public IndicatorMode IndicatorMode { get; private set; }

        public ChallengesGroup ChallengesGroup { get; private set; }

        protected abstract ProgressBarNode ProgressBar { get; }

        protected abstract BitmapTextNode TextMissionCompete { get; }

        protected abstract ContainerNode IconHolder { get; }

        protected abstract BitmapTextNode Coins { get; }

        protected abstract ControlNode IndicatorStates { get; }

        protected abstract ProgressBarNode ProgressBadgeChangeAnim { get; }

        protected abstract ButtonNode IndicatorShowButton { get; }

        public abstract IChallengesCoinsFormatStrategyFactory CoinsFormatStrategyFactory { get; }

        protected virtual Monosyne.Scene.V3.Layout.LinearLayoutGroupNode SpecialItemsHolder { get; }

        protected virtual Action SpecialItemSingleState { get; }

        protected virtual Action SpecialItemMultiState { get; }

        protected virtual Dictionary<int, Action> SpecialItemRarityStates { get; }

        private LoadImageHelper LoadImageHelper { get; set; }

        /// <summary>
        /// Hiding affects the IndicatorStates node, not the node this control wraps.
        /// </summary>
        public override bool Hidden
        {
            get => this.IndicatorStates.Hidden;
            set => this.IndicatorStates.Hidden = value;
        }

        public bool NodeDisabled
        {
            get => this.Indicator.Disabled;
            set => this.Indicator.Disabled = value;
        }

        protected ChallengeIndicatorScreenBase(ContainerNode node)
          : base((AbstractNode)node)
        {
        }

        /// <summary>
        /// Must run before any touch or toaster use: eventAggregator and challengeInfo are
        /// dereferenced here, while a null image manager is tolerated and simply leaves
        /// LoadImageHelper null, so no toaster icons are loaded.
        /// </summary>
        public void Initialize(
          IChallengesImageManager challengesImageManager,
          ChallengeInfo challengeInfo,
          IndicatorMode indicatorMode,
          IEventAggregator eventAggregator,
          Func<CancellationToken, Task<LayoutElementUiControl>> albumSpecialItemFunc)
        {
            this._eventAggregator = eventAggregator;
            this.IndicatorMode = indicatorMode;
            this.ChallengesGroup = challengeInfo.Group;
            this._challengesImageManager = challengesImageManager;
            this._challengeInfo = challengeInfo;
            this.LoadImageHelper = this._challengesImageManager?.GetLoadImageHelper();
            this.AlbumSpecialItemBadgeFunc = albumSpecialItemFunc;
            this._eventAggregator.AddListener((object)this, new bool?());
            this.InitializeInternal();
        }

        /// <summary>
        /// Stores the token that later swipes use, and if the indicator is already flagged as
        /// swiped away it plays the hide swipe again so the visual matches the flag.
        /// </summary>
        public virtual async void ShowAsync(CancellationToken cancellationToken)
        {
            ChallengeIndicatorScreenBase indicatorScreenBase = this;
            indicatorScreenBase.CancellationToken = cancellationToken;
            if (indicatorScreenBase.IsIndicatorSwipeHidden)
                await indicatorScreenBase.SwipeIndicatorAsync(true, indicatorScreenBase.CancellationToken);
        }

        private void InitializeInternal()
        {
            this.InitState(this._challengeInfo);
            // Handlers run for every touch event; this one passes only swipes on to
            // OnIndicatorSwipe.
            this.Indicator.TouchEvent += (Action<WidgetNode, AbstractTouchEvent>)((o, e) => e.FilterEvent<SwipeEvent>((Action)(() => this.OnIndicatorSwipe(e))));
            this.Indicator.TouchEvent += (Action<WidgetNode, AbstractTouchEvent>)((o, e) =>
            {
                // Any non-tap, non-swipe event on a shown indicator, including move and up,
                // reapplies the pressed look; the release handler below clears it only when the
                // finger dragged.
                if (e is TapEvent || e is SwipeEvent || this.IsIndicatorSwipeHidden)
                    return;
                this.IndicatorPressedOnState();
            });
            this.Indicator.TouchEvent += (Action<WidgetNode, AbstractTouchEvent>)((o, e) =>
            {
                if (!(e is LongTouchEvent) || this.IsIndicatorSwipeHidden)
                    return;
                Action<ChallengeType> longClickAction = this.LongClickAction;
                if (longClickAction != null)
                    longClickAction(this._challengeInfo.Type);
                // A long touch raises LongClickAction with the current challenge type and marks
                // the event as accepted.
                e.Accept();
            });
            this.Indicator.TouchEvent += (Action<WidgetNode, AbstractTouchEvent>)((o, e) =>
            {
                if (e is MoveEvent moveEvent)
                    this._beginTouch = moveEvent.MoveTouch;
                e.FilterEvent<UpEvent>((Action)(() =>
                {
                    // A drag counts when the horizontal distance reaches 10% of the touchable
                    // width, e.g. width 300 gives a threshold of 30, so a 30-unit drag is a move
                    // and not a click; with no MoveEvent seen, the release is treated as a click.
                    bool flag = this._beginTouch != null && this.IsMove(this._beginTouch, ((AbstractPointerEvent)e).Touch, (int)((double)this.Indicator.TouchableArea.Width * 0.1));
                    if (flag)
                        this.IndicatorPressedOffState();
                    // A click also needs a non-empty active state id and a shown indicator.
                    if (!flag && this.IndicatorStates.GetActiveStateId() != "" && !this.IsIndicatorSwipeHidden)
                    {
                        Action<ChallengeType> clickAction = this.ClickAction;
                        if (clickAction != null)
                            clickAction(this._challengeInfo.Type);
                    }
                    this._beginTouch = (Touch)null;
                }));
            });
            // The show button is optional; without it only a right swipe brings the indicator
            // back.
            if (this.IndicatorShowButton == null)
                return;
            this.IndicatorShowButton.Clicked += (Action)(() => this.SwipeIndicatorAsync(false, this.CancellationToken));
        }

        private void OnIndicatorSwipe(AbstractTouchEvent touch)
        {
            // Left swipe hides a shown indicator, right swipe shows a hidden one; other directions
            // and repeated swipes in the same direction do nothing.
            if (!(touch is SwipeEvent swipeEvent))
                return;
            if (swipeEvent.Direction == SwipeDirection.Left && !this.IsIndicatorSwipeHidden)
                this.SwipeIndicatorAsync(true, this.CancellationToken);
            if (swipeEvent.Direction != SwipeDirection.Right || !this.IsIndicatorSwipeHidden)
                return;
            this.SwipeIndicatorAsync(false, this.CancellationToken);
        }

        private async Task SwipeIndicatorAsync(bool hide, CancellationToken token)
        {
            ChallengeIndicatorScreenBase indicatorScreenBase = this;
            await indicatorScreenBase.SwipeIndicatorInternalAsync(hide, token);
            // The flag changes only after the animation ends, so swipes made during the animation
            // still see the old value.
            if (!indicatorScreenBase._isShowMessageRunning)
                indicatorScreenBase.IsIndicatorSwipeHidden = hide;
        }

        public abstract bool ShowTooltip();

        public abstract Task HideAsync(CancellationToken token);

        protected abstract Task SwipeIndicatorInternalAsync(bool hide, CancellationToken token);

        /// <summary>
        /// Only the X distance is measured, in either direction; vertical movement never counts as
        /// a drag.
        /// </summary>
        private bool IsMove(Monosyne.Input.Touch begin, Monosyne.Input.Touch end, int moveThreshold) => Math.Abs(begin.Location.X - end.Location.X) >= moveThreshold;

        protected virtual void InitState(ChallengeInfo challengeInfo)
        {
            // Progress values are set only for an unfinished challenge, so a completed one keeps
            // whatever the bar showed before.
            if (!this.Indicator.IsDisposed)
                this.Indicator.PostStateMachineEvent(challengeInfo.Type.ToString());
            if (!challengeInfo.IsCompleted)
            {
                this.ProgressBar.Numeric.Max = (float)challengeInfo.MissionsToComplete;
                this.ProgressBar.Numeric.Value = (float)challengeInfo.CompletedMissions;
            }
            this.DisplayChestIndication(challengeInfo);
        }

        protected void DisplayChestIndication(ChallengeInfo challengeInfo)
        {
            // Completed or expired challenges show no badge items; all others have them rebuilt
            // from the reward.
            if (challengeInfo.IsCompleted || challengeInfo.IsExpired)
            {
                this.RemoveAllAlbumSpecialItems();
            }
            else
            {
                this.SetChestIndicatorBadge(challengeInfo);
            }
        }

        /// <summary>
        /// Always clears the old badges first. With a chest, a count of 0 stops before the rarity
        /// step, 1 uses the single layout, and any other count uses the multi layout with one item
        /// per card. The rarity is set right away while the items are still being created.
        /// </summary>
        protected void SetChestIndicatorBadge(ChallengeInfo challengeInfo)
        {
            this.RemoveAllAlbumSpecialItems();
            var reward = challengeInfo.Reward?.ChestInfo;
            if (reward == null)
            {
                return;
            }
            switch (reward.AceCardCount)
            {
                case 0:
                    return;
                case 1:
                    this.SetSingleAlbumSpecialItem();
                    break;
                default:
                    this.SetMultiAlbumSpecialItems(reward);
                    break;
            }
            this.SetSpecialItemRarity(reward);
        }

        /// <summary>
        /// Runs without being awaited; the item shows up once the factory completes.
        /// </summary>
        private async void SetSingleAlbumSpecialItem()
        {
            this.SpecialItemSingleState?.Invoke();
            await AddAlbumSpecialItem();
        }

        private async void SetMultiAlbumSpecialItems(ChestInfo chestInfo)
        {
            this.SpecialItemMultiState?.Invoke();
            // Items are created one after another, e.g. a count of 3 gives three factory calls in
            // order, each appended to SpecialItemsHolder.
            for (int i = 0; i < chestInfo.AceCardCount; i++)
            {
                await AddAlbumSpecialItem();
            }
        }

        private async Task AddAlbumSpecialItem()
        {
            // The factory must be set whenever a chest has cards; a null result is skipped and
            // adds nothing.
            var element = await this.AlbumSpecialItemBadgeFunc.Invoke(this._tokenSourceSpecialItemCreation.Token);
            if (element != null)
            {
                this.SpecialItemsHolder?.AddLayoutElementAsChild(element);
            }
        }

        private void RemoveAllAlbumSpecialItems()
        {
            if (!this.SpecialItemRarityStates.IsNullOrEmpty())
            {
                // Resets the rarity look using the key-0 entry, so a non-empty dictionary must
                // contain key 0.
                this.SpecialItemRarityStates[0].Invoke();
            }
            this.SpecialItemsHolder?.RemoveAllChildren();
        }

        private void SetSpecialItemRarity(ChestInfo chestInfo)
        {
            // Picks the highest-rareness card whose TypeName is "PEGASUS".
            var cardType = chestInfo.CardTypes
                .OrderByDescending(c => c.Rareness)
                .FirstOrDefault(c => c.TypeName == "PEGASUS");
            // With no such card, rareness 3 or below, or no rarity states, the key-0 look set by
            // RemoveAllAlbumSpecialItems stays. E.g. rareness 5 runs the key-5 action if one
            // exists and otherwise runs key 0.
            if (cardType == null || cardType.Rareness <= 3 || this.SpecialItemRarityStates.IsNullOrEmpty())
            {
                return;
            }
            if (this.SpecialItemRarityStates.TryGetValue(cardType.Rareness, out Action rarityState))
            {
                rarityState.Invoke();
                return;
            }
            this.SpecialItemRarityStates[0].Invoke();
        }

        protected void UpdateProgress(float value)
        {
            // The bar only moves forward: a value at or below the current one is ignored.
            if ((double)this.ProgressBar.Numeric.Value >= (double)value)
                return;
            this._progressAnimator = new Animator(base.FramePulse);
            // Animates linearly from the current value to the target over a duration of 2000,
            // writing each step into the bar.
            this._progressAnimator.LinearInterpolation(2000f, this.ProgressBar.Numeric.Value, value, (Action<float>)(f => this.ProgressBar.Numeric.Value = f), (Action)null);
        }

        public abstract void UpdateIndicatorProgress(
          UpdateIndicatorProgressEvent message);

        public void UpdateIndicator(ChallengeInfo challengeInfo)
        {
            // Replaces the stored challenge and redraws the indicator for it.
            this._challengeInfo = challengeInfo;
            this.InitState(this._challengeInfo);
        }

        /// <summary>
        /// Updates progress and toaster content before showing the toaster, then clears the pressed
        /// look once it has finished.
        /// </summary>
        public async Task ShowMissionProgressToasterAsync(
          ChallengeMission missionInfo,
          CancellationToken token)
        {
            this.UpdateIndicatorProgress(missionInfo);
            this.InitToasterInfo(missionInfo);
            await this.ShowToasterInternalAsync(token);
            this.IndicatorPressedOffState();
        }

        public async Task ShowChallengeAvailableToasterAsync(ChallengeInfo challengeInfo, CancellationToken token)
        {
            // A toaster for another challenge type draws that challenge for a while without
            // replacing _challengeInfo, then redraws the stored one afterward.
            if (_challengeInfo.Type != challengeInfo.Type)
            {
                InitState(challengeInfo);
            }
            InitChallengeAvailableState(challengeInfo.Type); 
            await ShowToasterInternalAsync(token);
            if (_challengeInfo.Type != challengeInfo.Type)
            {
                InitState(_challengeInfo);
            }
        }

        protected virtual void InitChallengeAvailableState(ChallengeType type)
        {
        }

        public virtual async Task ShowMissionCompletedToasterAsync(
          ChallengeInfo challengeInfo,
          ChallengeMission challengeMission,
          int completedMissions,
          CancellationToken token)
        {
            if (_challengeInfo.Type != challengeInfo.Type)
            {
                InitState(challengeInfo);
            }
            // The progress animation applies to whichever challenge is drawn at that moment,
            // including one drawn only for this toaster.
            this.UpdateProgress((float)completedMissions);
            this.InitToasterInfo(challengeMission);
            await this.ShowToasterInternalAsync(token);
            if (_challengeInfo.Type != challengeInfo.Type)
            {
                InitState(_challengeInfo);
            }
        }

        public void SwitchToNextChallenge(ChallengeInfo newChallengeInfo, bool manualSwitch = false)
        {
            // The pressed look is cleared even when the type is unchanged, and in that case
            // nothing else happens.
            this.IndicatorPressedOffState();
            if (this._challengeInfo.Type == newChallengeInfo.Type)
                return;
            if (this.ProgressBadgeChangeAnim != null)
            {
                // The change animation is seeded with the outgoing challenge's progress before
                // InitState redraws for the new one.
                this.ProgressBadgeChangeAnim.Numeric.Max = (float)this._challengeInfo.MissionsToComplete;
                this.ProgressBadgeChangeAnim.Numeric.Value = (float)this._challengeInfo.CompletedMissions;
            }
            this.InitState(newChallengeInfo);
            if (!manualSwitch)
                this.SwitchState(this._challengeInfo.Type);
            this._challengeInfo = newChallengeInfo;
        }

        protected virtual void UpdateIndicatorProgress(ChallengeMission missionInfo)
        {
        }
        
        protected abstract void SwitchState(ChallengeType challengeType);

        protected abstract Task ShowToasterAsync(CancellationToken token);

        protected virtual void InitDefaultToasterState()
        {
        }

        protected abstract void IndicatorPressedOnState();

        protected abstract void IndicatorPressedOffState();

        protected virtual void SetTreatsState()
        {
        }

        protected virtual void SetToasterData(ChallengeMission challengeMission)
        {
            // Without a Coins text node no reward text is shown.
            if (this.Coins == null)
                return;
            int num = challengeMission.BundleReward.GetReward<TreatPointsBenefitInfo>()?.Amount ?? 0;
            if (num > 0)
            {
                this.SetTreatsState();
                // The Coins text is cached as TreatSymbols the first time treats appear, after
                // SetTreatsState has run, and the cache is then reused for every later toaster.
                if (this.TreatSymbols == null)
                    this.TreatSymbols = this.Coins.TextRenderer.Text;
            }
            this.UpdateRewardText(challengeMission.Coins, challengeMission.LegacyPoint, num);
        }

        private void UpdateRewardText(double coins, double legacyPoint, int treatsAmount)
        {
            string rewardText = ChallengesHelper.GetRewardText(this.CoinsFormatStrategyFactory, coins, legacyPoint, true, treatsAmount);
            // The cached treat text is appended only when the treat amount is positive.
            this.Coins.TextRenderer.Text = treatsAmount > 0 ? rewardText + this.TreatSymbols : rewardText;
        }

        private string TreatSymbols { get; set; }

        protected async Task ShowToasterInternalAsync(CancellationToken token)
        {
            this._isShowMessageRunning = true;
            // A hidden indicator is swiped into view for the toaster and disabled so it cannot be
            // touched meanwhile. Cancellation is swallowed, so re-enabling, swiping back and
            // clearing the running flag still happen.
            if (this.IsIndicatorSwipeHidden)
                await this.SwipeIndicatorAsync(false, token);
            this.Indicator.Disabled = true;
            try
            {
                await this.ShowToasterAsync(token);
            }
            catch (OperationCanceledException)
            {
            }
            this.Indicator.Disabled = false;
            if (this.IsIndicatorSwipeHidden)
                await this.SwipeIndicatorAsync(true, token);
            this._isShowMessageRunning = false;
        }

        protected void InitToasterInfo(ChallengeMission challengeMission)
        {
            this.InitDefaultToasterState();
            // Cancels the previous icon load so an earlier slow image cannot land in IconHolder
            // during a later toaster.
            this._tokenSourceLoadImage.Cancel();
            this._tokenSourceLoadImage = new CancellationTokenSource();
            this.SetToasterData(challengeMission);
            // An empty image URL leaves IconHolder as it was.
            if (string.IsNullOrEmpty(challengeMission.ImageUrl))
                return;
            this.LoadImageHelper?.LoadImageAsync(this.IconHolder, this._challengesImageManager.GetFullImagePath(challengeMission.ImageUrl), false, this._tokenSourceLoadImage.Token);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregisters from events and stops pending icon loads, badge creation and the
                // progress animation before the base class disposes.
                this._eventAggregator.RemoveListener((object)this);
                this._tokenSourceLoadImage.Cancel();
                this._tokenSourceSpecialItemCreation.Cancel();
                if (this._progressAnimator != null)
                    this._progressAnimator.Dispose();
                this.LoadImageHelper?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Closing the challenge center clears the pressed look.
        /// </summary>
        public void Handle(ChallengeCenterWasClosedEvent message) => this.IndicatorPressedOffState();
    }
}
