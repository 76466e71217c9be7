/*
 * A board-game panel screen that binds to nodes of a loaded scene and drives their visuals by
 * sending named events to each node's state machine. InitializeComponents resolves every field by
 * id, scoping each lookup under a parent node. OnInitialize and InitializeAsync then wire button
 * clicks to the public events and set the starting skip count, reward animation, countdown and
 * info tooltip. Later calls switch node states (roll button, skip ribbon, promo timer, tooltip)
 * and rewrite text nodes. The promo countdown lives in PromoCountdownWrapper, which
 * UpdateMultiplierPromoTimer stops and replaces on each call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI;
using ZALVETIA.Common.UI.UserInterface.VladChallenge.Base;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Timer;
using ZALVETIA.Common.UI.UserInterface.VladChallenge.BoardUI.InfoTooltip;

namespace ZALVETIA.Common.UI.UserInterface.OctopusTreasure.BoardUI
{
    /// <summary>
    /// Binds the class to a scene object for the UI aspect; InitializeComponents later looks up
    /// every node field in that scene through _sceneObject.
    /// </summary>
    [DynamicSceneResource("{SetInStone}/BoardCommon/scene.object", SceneAspect.UI)]
    public class BoardGameBoardPanelScreen : BoardGamePanelScreenBase
    {
        /// <summary>
        /// Root node for most lookups; it is also handed to the info tooltip controller together
        /// with _tooltip.
        /// </summary>
        protected ControlNode _thirstForRiches;
        protected LinearLayoutGroupNode _bgHolder;
        protected ControlNode _roll_btn_anim;
        protected ControlNode _disabledSpinTooltip;
        protected LinearLayoutGroupNode _right;
        protected LinearLayoutGroupNode _left;
        protected LinearLayoutGroupNode _pb;
        protected BoundsLayoutElementNode _contentScale;
        protected ContainerNode _roll_btn_show_anim;
        protected ButtonNode _closeBtn;
        protected ButtonNode _skipMissionButton;
        protected ButtonNode _tutorialButton;
        /// <summary>
        /// The two timer containers hold children with identical ids (timerValueHours and the
        /// like), so the fields carry the parent's name as a prefix and each lookup is scoped to
        /// its own parent.
        /// </summary>
        protected ControlNode _timer_holy_water;
        protected ControlNode _timer;
        protected ControlNode _prizePanel;
        protected ControlNode _progress;
        protected ControlNode _boardHolder;
        protected ButtonNode _rollButton;
        protected ControlNode _skipPriceRibbon;
        protected ControlNode _commonSkipNotification;
        protected BitmapTextNode _timerValueDays;
        protected ContainerNode _boardsTimerRewardTitle;
        protected ContainerNode _scaleReward1;
        protected ContainerNode _scaleReward2;
        protected ControlNode _tooltip;
        protected BitmapTextNode _timer_holy_watertimerValueSeconds;
        protected BitmapTextNode _timertimerValueSeconds;
        protected BitmapTextNode _timer_holy_watertimerValueMinutes;
        protected BitmapTextNode _timertimerValueMinutes;
        protected BitmapTextNode _timer_holy_watertimerValueHours;
        protected BitmapTextNode _timertimerValueHours;
        protected BitmapTextNode _skipCardPriceTxt;
        protected BitmapTextNode _commonSkipNotificationTxt;
        protected ContainerNode _skipParticlesStartHolder;
        protected BitmapTextNode _boardNumber;
        protected BitmapTextNode _boardTotalCount;
        protected LinearLayoutGroupNode _boardReward;
        protected LinearLayoutGroupNode _grandPrize;

        /// <summary>
        /// Raised from the roll button's Clicked handler attached in OnInitialize.
        /// </summary>
        public override event Action RollButtonClicked;

        public override event Action TutorialButtonClicked;

        /// <summary>
        /// Raised from the skip-mission button's Clicked handler attached in InitializeAsync.
        /// </summary>
        public override event Action BuySkipCardClicked;

        public override ControlNode BoardHolder => _boardHolder;
        public override LinearLayoutGroupNode BoardRewardHolder => _boardReward;
        public override LinearLayoutGroupNode GrandRewardHolder => _grandPrize;
        public BoardGameBoardPanelScreen(ContainerNode node, CountdownWrapper countdownWrapper, IBoardGameInfoTooltipControler gameInfoTooltipController) : base(node, countdownWrapper, gameInfoTooltipController)
        {
        }

        /// <summary>
        /// Does all its work synchronously and returns an already completed task.
        /// </summary>
        public override Task InitializeAsync(InfinityChallengeBoardPanelScreenParams initParams)
        {
            // A null SkipCardsInfo shows "0"; a CardCount of 3 shows "3".
            SetSkipNotificationText(initParams.SkipCardsInfo?.CardCount.ToString() ?? "0");
            StartRewardSwitchingAnimationIfNeeded(initParams.IsLastBoard);
            StartTimer(initParams.RemainingTime);
            // The lambda reads the event at click time, so subscribers added after this call still
            // receive clicks; with none attached, the null-conditional makes the click do nothing.
            _skipMissionButton.Clicked += () => BuySkipCardClicked?.Invoke();
            // The controller receives the root and tooltip nodes plus callbacks that send the show
            // and hide events to the tooltip's state machine.
            GameInfoTooltipController.Initialize(_thirstForRiches, _tooltip, Tooltip_Show, Tooltip_Hide);
            return Task.CompletedTask;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Both handlers forward clicks through null-conditional invokes, so a click with no
            // subscriber is ignored.
            _tutorialButton.Clicked += () =>  TutorialButtonClicked?.Invoke();
            _rollButton.Clicked += () =>  RollButtonClicked?.Invoke();
        }

        public override void UpdateSkipMissionCardsCount(int cardsCount)
        {
            // The increase animation plays on every call, before the new count is written, whether
            // the count went up or down.
            CommonSkipNotification_Increase();
            SetSkipNotificationText(cardsCount.ToString());
        }

        public override void LockedSpinTooltipEnabled(bool enabled)
        {
            if (enabled)
                DisabledSpinTooltip_On();
            else
                DisabledSpinTooltip_Off();
        }

        /// <summary>
        /// A true argument puts the roll button in its disabled state and false in its up state;
        /// the show animation plays in both cases.
        /// </summary>
        public override void ShowRollButton(bool hasNotCompletedMission)
        {
            if (!hasNotCompletedMission)
                RollButton_Up();
            else
                RollButton_Dis();

            RollBtnAnim_Show();
        }

        public override void HideRollButton()
        {
            RollBtnAnim_Default();
        }

        /// <summary>
        /// Stopping first ensures only one countdown writes to the promo timer text. endTime is
        /// compared with DateTime.UtcNow, and that comparison ignores DateTimeKind, so callers must
        /// pass a UTC time. An end time that is already past or equal just resets the timer node to
        /// default; otherwise a fresh wrapper updates the text each tick and resets the node when
        /// it finishes.
        /// </summary>
        public override void UpdateMultiplierPromoTimer(DateTime endTime, double multiplier)
        {
            StopPromotionTimer();

            if (endTime > DateTime.UtcNow)
            {
                TimerHolyWater_ShowTimer();
                PromoCountdownWrapper = new CountdownWrapper(Game);
                PromoCountdownWrapper.Initialize(UpdatePromotionTimer, endTime, TimerHolyWater_Default);
            }
            else
                TimerHolyWater_Default();
        }

        /// <summary>
        /// Hours come from TotalHours, so spans over a day are not wrapped, while minutes and
        /// seconds use TimeSpan's custom format components: 1 day 2 h 5 min 9 s shows "26", "05",
        /// "09".
        /// </summary>
        private void UpdatePromotionTimer(TimeSpan time)
        {
            _timer_holy_watertimerValueHours.TextRenderer.Text = $"{(int)time.TotalHours:00}";
            _timer_holy_watertimerValueMinutes.TextRenderer.Text = String.Format("{0:mm}", time);
            _timer_holy_watertimerValueSeconds.TextRenderer.Text = String.Format("{0:ss}", time);
        }

        public override void ShowSkipTooltip(bool show)
        {
        }

        public override void BuySkipCardRegularState()
        {
            SkipPriceRibbon_Regular();
        }

        public override void BuySkipCardDefaultState()
        {
            SkipPriceRibbon_Default();
        }

        public override void BuySkipCardSaleState()
        {
            SkipPriceRibbon_Sale();
        }

        /// <summary>
        /// Formats the price through the ToCommaSeparatedStringWithFractional extension before
        /// writing it into the skip ribbon text.
        /// </summary>
        public override void UpdateBuySkipCardPrice(double price)
        {
            _skipCardPriceTxt.TextRenderer.Text = price.ToCommaSeparatedStringWithFractional();
        }

        /// <summary>
        /// Covers the close, tutorial and skip-mission buttons; the roll button's state goes only
        /// through ShowRollButton and HideRollButton.
        /// </summary>
        public override void DisableAllButtons()
        {
            _closeBtn.Disabled = true;
            _tutorialButton.Disabled = true;
            _skipMissionButton.Disabled = true;
        }

        public override void EnableAllButtons()
        {
            _closeBtn.Disabled = false;
            _tutorialButton.Disabled = false;
            _skipMissionButton.Disabled = false;
        }

        public override void SetCurrentBoardNumber(int number)
        {
            _boardNumber.TextRenderer.Text = number.ToString();
        }

        public override void SetTotalBoardsCount(int boardsCount)
        {
            _boardTotalCount.TextRenderer.Text = boardsCount.ToString();
        }

        /// <summary>
        /// Expects at least four entries ordered days, hours, minutes, seconds; a shorter list
        /// makes the indexer throw. These nodes are written through TextLineRenderer rather than
        /// TextRenderer.
        /// </summary>
        protected override void SetTimeText(IList<string> timeTexts)
        {
            _timerValueDays.TextLineRenderer.Text = timeTexts[0];
            _timertimerValueHours.TextLineRenderer.Text = timeTexts[1];
            _timertimerValueMinutes.TextLineRenderer.Text = timeTexts[2];
            _timertimerValueSeconds.TextLineRenderer.Text = timeTexts[3];
        }

        private void SetSkipNotificationText(string text)
        {
            _commonSkipNotificationTxt.TextRenderer.Text = text;
        }

        /// <summary>
        /// The prize panel animation is posted only for boards that are not the last; on the last
        /// board the panel keeps whatever state it already has.
        /// </summary>
        private void StartRewardSwitchingAnimationIfNeeded(bool isLastBoard)
        {
            if (!isLastBoard)
                _prizePanel.PostStateMachineEvent(States.Anim);
        }

        public override bool OnNavigateBack()
        {
            return true;
        }

        /// <summary>
        /// Event names sent to node state machines; one name, such as Up or Default, is reused
        /// across several different nodes, and each must match an event the scene's state machine
        /// for that node handles.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Show = "show";
            public const string Up = "up";
            public const string Dis = "dis";
            public const string Off = "off";
            public const string On = "on";
            public const string Regular = "regular";
            public const string Sale = "sale";
            public const string Increase = "increase";
            public const string ShowTimer = "show_timer";
            public const string Init = "init";
            public const string Anim = "anim";
            public const string Loop = "loop";
            public const string Hide = "hide";
        }

        /// <summary>
        /// Each helper sends one named event to one node's state machine; the public methods above
        /// and the tooltip controller combine them into screen-level behaviour.
        /// </summary>
        public void RollBtnAnim_Default() => _roll_btn_anim.StateMachine.SendEvent(States.Default);
        public void RollBtnAnim_Show() => _roll_btn_anim.StateMachine.SendEvent(States.Show);
        public void RollButton_Up() => _rollButton.StateMachine.SendEvent(States.Up);
        public void RollButton_Dis() => _rollButton.StateMachine.SendEvent(States.Dis);
        public void DisabledSpinTooltip_Off() => _disabledSpinTooltip.StateMachine.SendEvent(States.Off);
        public void DisabledSpinTooltip_On() => _disabledSpinTooltip.StateMachine.SendEvent(States.On);
        public void CloseBtn_Up() => _closeBtn.StateMachine.SendEvent(States.Up);
        public void SkipMissionButton_Up() => _skipMissionButton.StateMachine.SendEvent(States.Up);
        public void SkipMissionButton_Dis() => _skipMissionButton.StateMachine.SendEvent(States.Dis);
        public void SkipPriceRibbon_Default() => _skipPriceRibbon.StateMachine.SendEvent(States.Default);
        public void SkipPriceRibbon_Regular() => _skipPriceRibbon.StateMachine.SendEvent(States.Regular);
        public void SkipPriceRibbon_Sale() => _skipPriceRibbon.StateMachine.SendEvent(States.Sale);
        public void CommonSkipNotification_Default() => _commonSkipNotification.StateMachine.SendEvent(States.Default);
        public void CommonSkipNotification_Increase() => _commonSkipNotification.StateMachine.SendEvent(States.Increase);
        public void TutorialButton_Up() => _tutorialButton.StateMachine.SendEvent(States.Up);
        public void TimerHolyWater_Default() => _timer_holy_water.StateMachine.SendEvent(States.Default);
        public void TimerHolyWater_ShowTimer() => _timer_holy_water.StateMachine.SendEvent(States.ShowTimer);
        public void PrizePanel_Init() => _prizePanel.StateMachine.SendEvent(States.Init);
        public void PrizePanel_Anim() => _prizePanel.StateMachine.SendEvent(States.Anim);
        public void PrizePanel_Loop() => _prizePanel.StateMachine.SendEvent(States.Loop);
        public void Tooltip_Show() => _tooltip.StateMachine.SendEvent(States.Show);
        public void Tooltip_Hide() => _tooltip.StateMachine.SendEvent(States.Hide);

        /// <summary>
        /// Each lookup searches under an already resolved parent, so the order matters: a parent
        /// such as _right or _skipMissionButton must be assigned before the children found under
        /// it. The base call comes last, after every field here is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _thirstForRiches = _sceneObject.FindById<ControlNode>(@"thirstForRiches");
            // The background holder leads through _contentScale to _boardHolder, which the
            // BoardHolder property exposes.
            _bgHolder = _thirstForRiches.FindById<LinearLayoutGroupNode>(@"bgHolder");
            _roll_btn_anim = _thirstForRiches.FindById<ControlNode>(@"roll_btn_anim");
            _disabledSpinTooltip = _thirstForRiches.FindById<ControlNode>(@"disabledSpinTooltip");
            _right = _thirstForRiches.FindById<LinearLayoutGroupNode>(@"right");
            _left = _thirstForRiches.FindById<LinearLayoutGroupNode>(@"left");
            _pb = _thirstForRiches.FindById<LinearLayoutGroupNode>(@"pb");
            _contentScale = _bgHolder.FindById<BoundsLayoutElementNode>(@"contentScale");
            // The roll button sits two levels deep, under the show-animation container inside
            // roll_btn_anim.
            _roll_btn_show_anim = _roll_btn_anim.FindById<ContainerNode>(@"roll_btn_show_anim");
            _closeBtn = _right.FindById<ButtonNode>(@"CloseBtn");
            _skipMissionButton = _right.FindById<ButtonNode>(@"skipMissionButton");
            _tutorialButton = _right.FindById<ButtonNode>(@"tutorialButton");
            _timer_holy_water = _right.FindById<ControlNode>(@"timer_holy_water");
            _timer = _left.FindById<ControlNode>(@"timer");
            _prizePanel = _left.FindById<ControlNode>(@"prizePanel");
            _progress = _pb.FindById<ControlNode>(@"progress");
            _boardHolder = _contentScale.FindById<ControlNode>(@"boardHolder");
            _rollButton = _roll_btn_show_anim.FindById<ButtonNode>(@"rollButton");
            // The price ribbon and the skip-count notification both live inside the skip-mission
            // button node.
            _skipPriceRibbon = _skipMissionButton.FindById<ControlNode>(@"skipPriceRibbon");
            _commonSkipNotification = _skipMissionButton.FindById<ControlNode>(@"commonSkipNotification");
            _timerValueDays = _timer.FindById<BitmapTextNode>(@"timerValueDays");
            // The prize panel holds the board number title and the two reward scalers whose layout
            // groups back BoardRewardHolder and GrandRewardHolder.
            _boardsTimerRewardTitle = _prizePanel.FindById<ContainerNode>(@"boardsTimerRewardTitle");
            _scaleReward1 = _prizePanel.FindById<ContainerNode>(@"scaleReward1");
            _scaleReward2 = _prizePanel.FindById<ContainerNode>(@"scaleReward2");
            _tooltip = _progress.FindById<ControlNode>(@"tooltip");
            // The same id is looked up under both timer containers; scoping to the parent is the
            // only thing that tells the promo digits from the main countdown digits.
            _timer_holy_watertimerValueSeconds = _timer_holy_water.FindById<BitmapTextNode>(@"timerValueSeconds");
            _timertimerValueSeconds = _timer.FindById<BitmapTextNode>(@"timerValueSeconds");
            _timer_holy_watertimerValueMinutes = _timer_holy_water.FindById<BitmapTextNode>(@"timerValueMinutes");
            _timertimerValueMinutes = _timer.FindById<BitmapTextNode>(@"timerValueMinutes");
            _timer_holy_watertimerValueHours = _timer_holy_water.FindById<BitmapTextNode>(@"timerValueHours");
            _timertimerValueHours = _timer.FindById<BitmapTextNode>(@"timerValueHours");
            _skipCardPriceTxt = _skipPriceRibbon.FindById<BitmapTextNode>(@"skipCardPriceTxt");
            _commonSkipNotificationTxt = _commonSkipNotification.FindById<BitmapTextNode>(@"commonSkipNotificationTxt");
            _skipParticlesStartHolder = _commonSkipNotification.FindById<ContainerNode>(@"skipParticlesStartHolder");
            _boardNumber = _boardsTimerRewardTitle.FindById<BitmapTextNode>(@"boardNumber");
            _boardTotalCount = _boardsTimerRewardTitle.FindById<BitmapTextNode>(@"boardTotalCount");
            _boardReward = _scaleReward1.FindById<LinearLayoutGroupNode>(@"boardReward");
            _grandPrize = _scaleReward2.FindById<LinearLayoutGroupNode>(@"grandPrize");
            base.InitializeComponents();
        }

        private void emp()
        {
            BuySkipCardClicked?.Invoke();
        }
    }
}
