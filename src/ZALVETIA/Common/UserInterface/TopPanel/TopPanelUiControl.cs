/*
 * Drives the top panel scene. InitializeComponents finds TopPanel and the nodes under it and wraps
 * its Menu node in a TopPanelMenuLayout; OnInitialize then registers every button with the sound
 * manager and forwards its clicks to the matching event. InitializeData binds a game session,
 * showing its coins and level and following later level changes, while coins are only updated
 * through UpdateCoins. Most other methods send a state name to one node, so names must match the
 * scene's states. UpdateSaleTime counts the offer down only when it is called again, since nothing
 * here repeats it, and Dispose unsubscribes from the bound session.
 */
using System;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Managers.TotalRewardSocial;
using Slots.Common.Models;
using Slots.Common.Screen;
using ZALVETIA.Common.Model.Promotions.Types;
using ZALVETIA.Common.Model.Utils;

namespace ZALVETIA.Common.UserInterface.TopPanel
{
    /// <summary>
    /// The lobby's and the slots' top panel: the balance (of the game session it is bound to), the buttons whose
    /// clicks it reports, the drop-down menu, the personal offer's countdown and the holders other widgets are put
    /// in. Each state switch sends its state to the panel's node of that name.
    /// </summary>
    public class TopPanelUiControl : UiControl, ITopPanel
    {
        /// <summary>
        /// Event names for the scene's state machines, matched as written, so Up is the lower-case
        /// "up".
        /// </summary>
        public static class States
        {
            public const string Blink = "Blink";
            public const string Idle = "Idle";
            public const string RollUp = "RollUp";
            public const string Expand = "Expand";
            public const string Up = "up";
            public const string ShowOnlyPanel = "ShowOnlyPanel";
            public const string HideOnlyPanel = "HideOnlyPanel";
            public const string Show = "Show";
            public const string Hide = "Hide";
            public const string MaxedOut = "MaxedOut";
            public const string Locked = "Locked";
            public const string Increased = "Increased";
            public const string Available = "Available";
            public const string Empty = "Empty";
            public const string Initial = "Initial";
        }

        /// <summary>
        /// Each subscribed button is registered here before its click handler is added.
        /// </summary>
        private readonly SoundManager _soundManager;

        protected ControlNode _topPanel;
        protected BitmapTextNode _coinsText;
        protected ControlNode _balance;
        protected BitmapTextNode _levelText;
        protected ButtonNode _personalOfferBtn;
        protected BitmapTextNode _personalOfferTime;
        protected ControlNode _salesButtonHolder;
        protected ControlNode _jackpotPanelHolder;
        protected ControlNode _jackpotButtonHolder;
        protected ControlNode _statusBoost;
        protected ControlNode _depositBox;
        protected ControlNode _dailyStoreBonus;
        protected ControlNode _widget;
        protected ButtonNode _rewardsBtn;

        /// <summary>
        /// Set by InitializeData, and kept so that Dispose can remove the LevelChanged handler.
        /// </summary>
        private IGameSession _gameSession;
        /// <summary>
        /// Stays at DateTime.MinValue until UpdatePersonalOfferState is called, so an earlier
        /// UpdateSaleTime hides the offer button.
        /// </summary>
        private DateTime _personalOfferExpiration;

        public TopPanelUiControl(ContainerNode node, SoundManager soundManager) : base(node)
        {
            _soundManager = soundManager;
        }

        public event Action RewardsClick;
        public event Action BackClick;
        public event Action OptionsClick;
        public event Action AboutClick;
        public event Action RateUsClick;
        public event Action BuyCoinsClick;
        public event Action PersonalOfferClick;
        public event Action CoinsClick;
        public event Action MenuButtonClick;
        public event Action FullScreenClick;
        public event Action VipBoxClick;
        public event Action DepositBoxClick;
        public event Action<bool> SoundBtnClick;
        public event Action TrsMenuButtonClick;

        public ContainerNode Node => _topPanel;
        /// <summary>
        /// A cast, not a check: it throws if the scene object is not a ContainerNode.
        /// </summary>
        public ContainerNode RootNode => (ContainerNode) _sceneObject;
        public ControlNode Menu { get; private set; }
        public ButtonNode MenuButton { get; private set; }
        public ITopPanelMenuLayout MenuLayout { get; private set; }
        public Size PanelSize => _topPanel.GetSize();

        /// <summary>
        /// Each of these holders is looked up again on every read, by id under TopPanel, so keep a
        /// reference where one is read often.
        /// </summary>
        public ControlNode XpBarHolder => Holder("XpBarHolder");
        public ControlNode StatusBoostTooltip => Holder("StatusBoostTooltip");
        public ControlNode DepositBoxInitialTooltip => Holder("DepositBoxInitialTooltip");
        public ControlNode DepositBoxPromotionTooltip => Holder("DepositBoxPromotionTooltip");
        public ControlNode DepositBoxLockedTooltipPlaceholder => Holder("DepositBoxLockedTooltipPlaceholder");
        public ControlNode VipBoxMessagesBubble => Holder("VipBoxMessagesBubble");
        public BitmapTextNode VipBoxMessagesText => _topPanel.FindById<BitmapTextNode>("VipBoxMessagesText");
        public LinearLayoutGroupNode IndicatorsContainer => _topPanel.FindById<LinearLayoutGroupNode>("IndicatorsContainer");
        public ControlNode ChallengesIndicatorHolder => Holder("ChallengesIndicatorHolder");
        public ContainerNode BoostModePlaceholder => _topPanel.FindById<ContainerNode>("BoostModePlaceholder");
        public ControlNode BoostTooltipPlaceholder => Holder("BoostTooltipPlaceholder");
        public ControlNode BoostTooltipSwitchHolder => Holder("BoostTooltipSwitchHolder");
        public ControlNode UltraBoostEndedTooltipHolder => Holder("UltraBoostEndedTooltipHolder");
        public ControlNode BoostBuyButtonHolder => Holder("BoostBuyButtonHolder");
        public ControlNode CollectiblesToasterHolder => Holder("CollectiblesToasterHolder");
        public ControlNode TicketsPlaceholder => Holder("TicketsPlaceholder");
        public ControlNode TicketsTooltipHolder => Holder("TicketsTooltipHolder");
        public ControlNode TicketsToasterHolder => Holder("TicketsToasterHolder");
        public ContainerNode TournamentsPlaceHolder => _topPanel.FindById<ContainerNode>("TournamentsPlaceHolder");
        public ControlNode PegasusToasterHolder => Holder("PegasusToasterHolder");
        public ControlNode LevelUpToasterHolder => Holder("LevelUpToasterHolder");
        public ControlNode PetToasterHolder => Holder("PetToasterHolder");
        public ControlNode WashMeCoinsUpdateAnimationHolder => Holder("WashMeCoinsUpdateAnimationHolder");

        /// <summary>
        /// Only the panel holder is shown or hidden; the jackpot button holder keeps its own
        /// visibility.
        /// </summary>
        public bool JackpotTopPanelVisible
        {
            get => _jackpotPanelHolder.Visible;
            set => _jackpotPanelHolder.Visible = value;
        }

        /// <summary>
        /// Both of the panel's scenes have a holder for the sale button's image.
        /// </summary>
        public bool CustomSaleButtonSupported => true;

        /// <summary>
        /// Write-only: true hides the rewards button and false shows it.
        /// </summary>
        public bool TelraniaRewardsButtonHidden
        {
            set => _rewardsBtn.Visible = !value;
        }

        /// <summary>
        /// The current coins and level are shown at once because LevelChanged reports only later
        /// changes. Coins have no event here and must be pushed through UpdateCoins. Each call adds
        /// a handler to the session it is given.
        /// </summary>
        public void InitializeData(IGameSession gameSession)
        {
            _gameSession = gameSession;
            _gameSession.LevelChanged += OnLevelChanged;
            UpdateCoins(gameSession.CurrentCoins);
            OnLevelChanged(gameSession.CurrentLevel);
        }

        public void SwitchToState(TopPanelState state)
        {
            // The enum member's name must match a state of the TopPanel node.
            _topPanel.StateMachine.SendEvent(state.ToString());
        }

        public void SetSalesButtonAsset(WebImageNode button)
        {
            // Old children are disposed, not just removed, so the holder keeps only the newest
            // button and an earlier one must not be reused.
            _salesButtonHolder.RemoveAllChildren(Monosyne.Components.ComponentRemoveMode.Dispose);
            _salesButtonHolder.AddChild(button);
        }

        public void StartBlink()
        {
            _balance.StateMachine.SendEvent(States.Blink);
        }

        public void StopBlink()
        {
            _balance.StateMachine.SendEvent(States.Idle);
        }

        public void UpdateCoins(long value)
        {
            _coinsText.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        /// <summary>
        /// The inbox's count is the VIP box's messages count.
        /// </summary>
        public void UpdateInbox()
        {
            // The bubble shows unless the message text reads exactly "0". The count itself is not
            // stored; it is only read back from the text.
            VipBoxMessagesBubble.Visible = VipBoxMessagesText.TextRenderer.Text != "0";
        }

        public void UpdatePersonalOfferState(DateTime expirationTime)
        {
            _personalOfferExpiration = expirationTime;
            UpdateSaleTime();
        }

        /// <summary>
        /// Shows the time left of the personal offer; once it has run out the offer's button is hidden.
        /// </summary>
        public void UpdateSaleTime()
        {
            // DateTime subtraction ignores Kind and this compares with DateTime.UtcNow, so the
            // expiration must be in UTC. For example, 26 h 5 min 9 s left gives "26:05:09": whole
            // hours are not wrapped at 24, and 100 hours or more print three digits.
            var left = _personalOfferExpiration - DateTime.UtcNow;
            // Zero or less hides the button and leaves the old time text unchanged, since the text
            // is only written while time is left.
            _personalOfferBtn.Visible = left > TimeSpan.Zero;
            if (left > TimeSpan.Zero)
                _personalOfferTime.TextRenderer.Text = $"{(int) left.TotalHours:00}:{left.Minutes:00}:{left.Seconds:00}";
        }

        public void UpdatePromotions(StatusBoostInfo statusBoostInfo)
        {
            _statusBoost.StateMachine.SendEvent(statusBoostInfo.State.ToString());
            // For example, a multiplier of 3 shows "x3". The Multiplier node is looked up on each
            // call.
            _statusBoost.FindById<BitmapTextNode>("Multiplier").TextRenderer.Text = "x" + statusBoostInfo.PointsMultiplier;
        }

        public void UpdateDepositBoxPromotions(DepositBoxPromotionsInfo promotionsInfo)
        {
            _depositBox.StateMachine.SendEvent(promotionsInfo.State.ToString());
        }

        public void RollUpMenuPanel()
        {
            Menu.StateMachine.SendEvent(States.RollUp);
        }

        public void ExpandMenuPanel()
        {
            Menu.StateMachine.SendEvent(States.Expand);
        }

        public void SwitchToTrsState(TrsStatusType currentStatus)
        {
            MenuLayout.SwitchToTrsState(currentStatus);
        }

        /// <summary>
        /// Children are added and never cleared, so each call adds another panel and button
        /// alongside any already there.
        /// </summary>
        public void AddJackpotTopPanel(AbstractNode jpTopPanel, AbstractNode jpButton)
        {
            _jackpotPanelHolder.AddChild(jpTopPanel);
            _jackpotButtonHolder.AddChild(jpButton);
        }

        public void JackpotTopPanelAnimationShowOnlyPanel()
        {
            // The ShowOnlyPanel and HideOnlyPanel states go to the panel holder alone, while Show
            // and Hide below move both holders.
            _jackpotPanelHolder.StateMachine.SendEvent(States.ShowOnlyPanel);
        }

        public void JackpotTopPanelAnimationHideOnlyPanel()
        {
            _jackpotPanelHolder.StateMachine.SendEvent(States.HideOnlyPanel);
        }

        public void JackpotTopPanelAnimationShow()
        {
            _jackpotPanelHolder.StateMachine.SendEvent(States.Show);
            _jackpotButtonHolder.StateMachine.SendEvent(States.Show);
        }

        public void JackpotTopPanelAnimationHide()
        {
            _jackpotPanelHolder.StateMachine.SendEvent(States.Hide);
            _jackpotButtonHolder.StateMachine.SendEvent(States.Hide);
        }

        public void UpdateDailyStoreBonus(bool isAvailable)
        {
            _dailyStoreBonus.Visible = isAvailable;
        }

        public void SetSoundCheckboxState(bool soundIsEnabled)
        {
            // The check box is looked up in the menu on each call.
            MenuLayout.GetSoundCheckBox().Checked = soundIsEnabled;
        }

        public void SetVipBoxV2MessagesCount(int count, int maxCount = 99)
        {
            // The count is capped before display: 150 with the default max gives 99. A count below
            // the max, including a negative one, is passed on unchanged.
            UIUtils.SetTipCount(VipBoxMessagesBubble, VipBoxMessagesText, Math.Min(count, maxCount), true);
        }

        public void SwitchMenuBtnToDefaultState()
        {
            MenuButton.StateMachine.SendEvent(States.Up);
        }

        public void SetVipBoxButtonNoOfMessages(int noOfMessages)
        {
            // This goes to the VIP box button inside the menu, not to the panel's
            // VipBoxMessagesBubble used by SetVipBoxV2MessagesCount.
            MenuLayout.SetVipBoxButtonNoOfMessages(noOfMessages);
        }

        /// <summary>
        /// A maxed out widget shows so whatever else holds; a closed feature shows locked; else an increase of the
        /// balance, the first display, or whether there is anything to use.
        /// </summary>
        public void ShowWidgetAnimation(bool isMaxedOut, bool isResourceAvailable, bool isFeatureOpened,
            bool balanceIncreased = false, bool isInitialState = false)
        {
            // The first true test wins. For example, maxed out and not opened gives MaxedOut, and
            // opened, not increased and initial gives Initial whatever isResourceAvailable is.
            // Only when none of the earlier tests holds does availability pick Available or Empty.
            string state;
            if (isMaxedOut)
                state = States.MaxedOut;
            else if (!isFeatureOpened)
                state = States.Locked;
            else if (balanceIncreased)
                state = States.Increased;
            else if (isInitialState)
                state = States.Initial;
            else
                state = isResourceAvailable ? States.Available : States.Empty;
            _widget.StateMachine.SendEvent(state);
        }

        protected override void InitializeComponents()
        {
            // Order matters: TopPanel comes first because Holder and most lookups search under it.
            // Balance comes before CoinsText, PersonalOfferBtn before TimeText, and Menu before
            // the layout that wraps it; base.InitializeComponents runs last.
            _topPanel = _sceneObject.FindById<ControlNode>("TopPanel");
            _balance = Holder("Balance");
            _coinsText = _balance.FindById<BitmapTextNode>("CoinsText");
            _levelText = _topPanel.FindById<BitmapTextNode>("LevelText");
            _personalOfferBtn = _topPanel.FindById<ButtonNode>("PersonalOfferBtn");
            _personalOfferTime = _personalOfferBtn.FindById<BitmapTextNode>("TimeText");
            _salesButtonHolder = Holder("SalesButtonHolder");
            _jackpotPanelHolder = Holder("JackpotPanelHolder");
            _jackpotButtonHolder = Holder("JackpotButtonHolder");
            _statusBoost = Holder("StatusBoost");
            _depositBox = Holder("DepositBox");
            _dailyStoreBonus = Holder("DailyStoreBonus");
            _widget = Holder("Widget");
            _rewardsBtn = _topPanel.FindById<ButtonNode>("RewardsBtn");
            Menu = Holder("Menu");
            MenuButton = _topPanel.FindById<ButtonNode>("MenuBtn");
            // Disposing MenuLayout disposes this same Menu node.
            MenuLayout = new TopPanelMenuLayout(Menu);

            base.InitializeComponents();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each handler reads its event when the click happens, so subscribers added after
            // OnInitialize still get clicks; a click with no subscriber does nothing.
            Subscribe(_rewardsBtn, () => RewardsClick?.Invoke());
            Subscribe(_topPanel.FindById<ButtonNode>("BackBtn"), () => BackClick?.Invoke());
            Subscribe(_topPanel.FindById<ButtonNode>("BuyCoinsBtn"), () => BuyCoinsClick?.Invoke());
            Subscribe(_personalOfferBtn, () => PersonalOfferClick?.Invoke());
            Subscribe(_balance.FindById<ButtonNode>("CoinsBtn"), () => CoinsClick?.Invoke());
            Subscribe(MenuButton, () => MenuButtonClick?.Invoke());
            Subscribe(_topPanel.FindById<ButtonNode>("FullScreenBtn"), () => FullScreenClick?.Invoke());
            Subscribe(_topPanel.FindById<ButtonNode>("VipBoxBtn"), () => VipBoxClick?.Invoke());
            Subscribe(_depositBox.FindById<ButtonNode>("DepositBoxBtn"), () => DepositBoxClick?.Invoke());
            Subscribe(MenuLayout.GetButtonByName("OptionsBtn"), () => OptionsClick?.Invoke());
            Subscribe(MenuLayout.GetButtonByName("AboutBtn"), () => AboutClick?.Invoke());
            Subscribe(MenuLayout.GetButtonByName("RateUsBtn"), () => RateUsClick?.Invoke());
            Subscribe(MenuLayout.GetButtonByName(TopPanelMenuLayout.TrsButtonName), () => TrsMenuButtonClick?.Invoke());
            var soundCheckBox = MenuLayout.GetSoundCheckBox();
            // The check box's Checked value is read when Clicked is raised and passed to
            // SoundBtnClick.
            Subscribe(soundCheckBox, () => SoundBtnClick?.Invoke(soundCheckBox.Checked));
        }

        private void Subscribe(AbstractButtonNode button, Action click)
        {
            // For every button, the menu's included, registration with the sound manager comes
            // first and the handler second.
            _soundManager.Subscribe(button);
            button.Clicked += click;
        }

        private void OnLevelChanged(int level)
        {
            // The level is shown as a plain number with no separators.
            _levelText.TextRenderer.Text = level.ToString();
        }

        private ControlNode Holder(string id)
        {
            return _topPanel.FindById<ControlNode>(id);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the last session given to InitializeData is unsubscribed, and only on a
            // disposing call; base.Dispose runs either way.
            if (disposing && _gameSession != null)
                _gameSession.LevelChanged -= OnLevelChanged;
            base.Dispose(disposing);
        }
    }
}
