/*
 * Drives the time bonus panel: a dim layer that contains a walkthrough effect, a counter area with
 * timer, retry, claim and reward buttons, three ribbons, a per-hour value, a claimed-amount
 * display and an info button, each with its own state machine. InitializeComponents resolves these
 * nodes by id down the scene tree. OnInitialize then reads the enter actions of several states so
 * callers can learn animation timing, and turns the coinsIncome "counterReady" event into
 * CounterReady. Callers write text through UpdateTimer and the Set...Amount methods and switch
 * visuals with the named state methods, whose event ids come from the nested States class.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UiComponents
{
    [SceneResource("Palace/UiComponents/timeBonusPanel.object")]
    public class PalaceTimeBonusUiControl : UiControl, IDimableWalkthroughComponent
    {
        #region Protected members

        /// <summary>
        /// Root of the panel: every other node is found beneath it. Its state machine also carries
        /// the walkthrough dim used by DimUiComponent and UndimUiComponent.
        /// </summary>
        protected ControlNode _dim;

        /// <summary>
        /// Highlight effect node, switched by HighlightComponent and UnhighlightComponent.
        /// </summary>
        protected ControlNode _walkthroughFx;

        /// <summary>
        /// Parent of counter, timer, retry, claim, coinsIncome and rewardButton. Its state machine
        /// holds the counter states listed in States, and three of their enter actions are exposed
        /// as properties.
        /// </summary>
        protected ControlNode _counterStates;

        protected ControlNode _duplexRibbon;

        protected ControlNode _rapidRibbon;

        protected ControlNode _rapidDuplexRibbon;

        protected ControlNode _perHourBonus;

        /// <summary>
        /// The id string is "clamedAnim"; this node holds the claimedValue text.
        /// </summary>
        protected ControlNode _clamedAnim;

        protected ControlNode _statesBtnInfo;

        /// <summary>
        /// Exposed as TooltipHolder; nothing in this class places content in it.
        /// </summary>
        protected ContainerNode _bonusesTooltipHolder;

        /// <summary>
        /// Holds counterTxt. The enter action of its "anim" state supplies UpgradeRewardDuration.
        /// </summary>
        protected ControlNode _counter;

        /// <summary>
        /// Holds the hours, minutes and seconds text nodes that UpdateTimer writes.
        /// </summary>
        protected ControlNode _timer;

        protected ButtonNode _retry;

        protected ButtonNode _claim;

        /// <summary>
        /// Source of the "counterReady" event filtered in OnInitialize, and switched by
        /// CoinsIncome_On and CoinsIncome_Off.
        /// </summary>
        protected ControlNode _coinsIncome;

        protected ButtonNode _rewardButton;

        protected BitmapTextNode _perHourValue;

        protected BitmapTextNode _claimedValue;

        protected ButtonNode _infoBtn;

        protected BitmapTextNode _counterTxt;

        protected BitmapTextNode _seconds;

        protected BitmapTextNode _minutes;

        protected BitmapTextNode _hours;

        #endregion

        /// <summary>
        /// Raised when coinsIncome emits an event named "counterReady"; the subscription is made in
        /// OnInitialize.
        /// </summary>
        public event Action CounterReady;

        #region Public Properties

        /// <summary>
        /// Enter action of the timerAppear state in counterStates. It stays null until OnInitialize
        /// runs.
        /// </summary>
        public AbstractIntervalAction TimerAppearAction { get; private set; }

        public AbstractIntervalAction ClaimButtonAppearAction { get; private set; }

        public AbstractIntervalAction AnimBonusAction { get; private set; }

        public ContainerNode TooltipHolder => _bonusesTooltipHolder;

        public ButtonNode RetryButton => _retry;

        public ButtonNode ClaimButton => _claim;

        public ButtonNode RewardButton => _rewardButton;

        public ButtonNode InfoButton => _infoBtn;

        /// <summary>
        /// Duration in milliseconds of the counter's "anim" enter action, converted to int. It is 0
        /// before OnInitialize runs.
        /// </summary>
        public int UpgradeRewardDuration { get; private set; }

        #endregion

        public PalaceTimeBonusUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Needs the fields assigned in InitializeComponents. Each FindStateById result is used
        /// without a check, so the timerAppear, claimBtnAppear and animBonus ids in counterStates
        /// and the "anim" id in counter must all exist in timeBonusPanel.object.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            //Get timer appear action for popup timer animation inforamtion
            TimerAppearAction = _counterStates.StateMachine
                .FindStateById(PalaceTimeBonusUiControl.States.TimerAppear).EnterAction;

            ClaimButtonAppearAction = _counterStates.StateMachine
                .FindStateById(PalaceTimeBonusUiControl.States.ClaimBtnAppear).EnterAction;

            AnimBonusAction = _counterStates.StateMachine
                .FindStateById(PalaceTimeBonusUiControl.States.AnimBonus).EnterAction;

            //Get upgrade animation durartion for animation information
            UpgradeRewardDuration = (int) _counter.StateMachine
                .FindStateById(PalaceTimeBonusUiControl.States.Anim).EnterAction.DurationInMilliseconds;

            //Subscribe on counter ready event
            _coinsIncome.EventFilters.Add(new Slots.Common.EventFilterByEventName("counterReady", () =>
            {
                // Null-conditional, so when nobody is subscribed the filter still matches but
                // nothing runs.
                CounterReady?.Invoke();
            }));
        }

        /// <summary>
        /// Hours come from TotalHours truncated to int, so they do not wrap at a day. For example,
        /// 1 day 2 h 5 min 9 s shows 26, 05, 09, and 100 hours shows 100, because "00" only pads to
        /// at least two digits. Minutes and seconds are the 0–59 components.
        /// </summary>
        public void UpdateTimer(TimeSpan timeSpan)
        {
            _hours.TextRenderer.Text = $"{(int) timeSpan.TotalHours:00}";
            _minutes.TextRenderer.Text = $"{timeSpan.Minutes:00}";
            _seconds.TextRenderer.Text = $"{timeSpan.Seconds:00}";
        }

        /// <summary>
        /// Replaces the counter text with the amount formatted by ToCommaSeparatedString. It does
        /// not change any state, so an animation has to be started separately, for example with
        /// Counter_Anim.
        /// </summary>
        public void SetCoinsAmount(double amount)
        {
            _counterTxt.TextRenderer.Text = amount.ToCommaSeparatedString();
        }

        /// <summary>
        /// Writes into perHourValue under perHourBonus. Whether that node shows is switched
        /// separately by PerHourBonus_On and PerHourBonus_Off.
        /// </summary>
        public void SetEstimatedCoinsAmount(double amount)
        {
            _perHourValue.TextRenderer.Text = amount.ToCommaSeparatedString();
        }

        /// <summary>
        /// Writes into claimedValue under clamedAnim. That node is switched by ClamedAnim_On and
        /// ClamedAnim_Off.
        /// </summary>
        public void SetClaimedCoinsAmount(double amount)
        {
            _claimedValue.TextRenderer.Text = amount.ToCommaSeparatedString();
        }

        #region Monitor Panel API

        /// <summary>
        /// Each Monitor Panel method sends one counterStates event and then turns the timer off.
        /// None of them turns it back on, so a caller that needs the timer must call Timer_On
        /// afterwards.
        /// </summary>
        public void SetLoadingState()
        {
            CounterStates_Loading();
            Timer_Off();
        }

        public void SetRetryState()
        {
            CounterStates_Retry();
            Timer_Off();
        }

        public void SetCollectState()
        {
            CounterStates_ClaimForRotation();
            Timer_Off();
        }

        #endregion

        #region Ribboms state area

        /// <summary>
        /// Turns off the three ribbons and hides the info button. The perHourBonus and clamedAnim
        /// nodes are left as they are.
        /// </summary>
        public void HideRibbons()
        {
            RapidRibbon_Off();
            DuplexRibbon_Off();
            RapidDuplexRibbon_Off();
            StatesBtnInfo_Hide();
        }

        #endregion

        /// <summary>
        /// Posts "on" to the dim machine and returns the engine's task, so the caller can await it
        /// and cancel through the token. Dim_On sends the same id with nothing to await.
        /// </summary>
        public Task DimUiComponent(CancellationToken token)
        {
            return _dim.PostStateMachineEventAsync(States.On, token);
        }

        public Task UndimUiComponent(CancellationToken token)
        {
            return _dim.PostStateMachineEventAsync(States.Off, token);
        }

        /// <summary>
        /// Shows walkthroughFx; UnhighlightComponent returns it to its default state.
        /// </summary>
        public void HighlightComponent()
        {
            WalkthroughFx_Show();
        }

        public void UnhighlightComponent()
        {
            WalkthroughFx_Default();
        }

        #region Dim state area

        /// <summary>
        /// These send immediately with no task to await. Dim_On and Dim_Off use the same ids as the
        /// async walkthrough methods, while "default" and "dimmed" have no async counterpart in
        /// this class.
        /// </summary>
        public void Dim_Default()
        {
            _dim.StateMachine.SendEvent(States.Default);
        }

        public void Dim_On()
        {
            _dim.StateMachine.SendEvent(States.On);
        }

        public void Dim_Off()
        {
            _dim.StateMachine.SendEvent(States.Off);
        }

        public void Dim_Dimmed()
        {
            _dim.StateMachine.SendEvent(States.Dimmed);
        }

        #endregion

        #region WalkthroughFx state area

        public void WalkthroughFx_Default()
        {
            _walkthroughFx.StateMachine.SendEvent(States.Default);
        }

        public void WalkthroughFx_Show()
        {
            _walkthroughFx.StateMachine.SendEvent(States.Show);
        }

        #endregion

        #region CounterStates state area

        /// <summary>
        /// Each CounterStates_ method sends one id to counterStates. Entering timerAppear,
        /// claimBtnAppear or animBonus runs the actions exposed as TimerAppearAction,
        /// ClaimButtonAppearAction and AnimBonusAction.
        /// </summary>
        public void CounterStates_ValueText()
        {
            _counterStates.StateMachine.SendEvent(States.ValueText);
        }

        public void CounterStates_Retry()
        {
            _counterStates.StateMachine.SendEvent(States.Retry);
        }

        public void CounterStates_ClaimForRotation()
        {
            _counterStates.StateMachine.SendEvent(States.ClaimForRotation);
        }

        public void CounterStates_Claim()
        {
            _counterStates.StateMachine.SendEvent(States.Claim);
        }

        public void CounterStates_AnimBonus()
        {
            _counterStates.StateMachine.SendEvent(States.AnimBonus);
        }

        public void CounterStates_ClaimBtnAppear()
        {
            _counterStates.StateMachine.SendEvent(States.ClaimBtnAppear);
        }

        public void CounterStates_RotationJackpot()
        {
            _counterStates.StateMachine.SendEvent(States.RotationJackpot);
        }

        public void CounterStates_TimerAppear()
        {
            _counterStates.StateMachine.SendEvent(States.TimerAppear);
        }

        public void CounterStates_Loading()
        {
            _counterStates.StateMachine.SendEvent(States.Loading);
        }

        public void CounterStates_BonusesAppear()
        {
            _counterStates.StateMachine.SendEvent(States.BonusesAppear);
        }

        #endregion

        #region Counter state area

        public void Counter_Static()
        {
            _counter.StateMachine.SendEvent(States.Static);
        }

        /// <summary>
        /// Enters the state whose enter-action length is reported by UpgradeRewardDuration.
        /// </summary>
        public void Counter_Anim()
        {
            _counter.StateMachine.SendEvent(States.Anim);
        }

        #endregion

        #region Timer state area

        public void Timer_On()
        {
            _timer.StateMachine.SendEvent(States.On);
        }

        public void Timer_Off()
        {
            _timer.StateMachine.SendEvent(States.Off);
        }

        #endregion

        #region Retry state area

        /// <summary>
        /// The Retry, Claim, RewardButton and InfoBtn methods send "up" to the button node's own
        /// state machine; Claim_Dis sends "dis" instead.
        /// </summary>
        public void Retry_Up()
        {
            _retry.StateMachine.SendEvent(States.Up);
        }

        #endregion

        #region Claim state area

        public void Claim_Up()
        {
            _claim.StateMachine.SendEvent(States.Up);
        }

        public void Claim_Dis()
        {
            _claim.StateMachine.SendEvent(States.Dis);
        }

        #endregion

        #region CoinsIncome state area

        public void CoinsIncome_Off()
        {
            _coinsIncome.StateMachine.SendEvent(States.Off);
        }

        public void CoinsIncome_On()
        {
            _coinsIncome.StateMachine.SendEvent(States.On);
        }

        #endregion

        #region RewardButton state area

        public void RewardButton_Up()
        {
            _rewardButton.StateMachine.SendEvent(States.Up);
        }

        #endregion

        #region DuplexRibbon state area

        /// <summary>
        /// The ribbon ids on, off, show and hide are shared constants, so renaming one in States
        /// changes the event sent to every machine that uses it.
        /// </summary>
        public void DuplexRibbon_Off()
        {
            _duplexRibbon.StateMachine.SendEvent(States.Off);
        }

        public void DuplexRibbon_Show()
        {
            _duplexRibbon.StateMachine.SendEvent(States.Show);
        }

        public void DuplexRibbon_Hide()
        {
            _duplexRibbon.StateMachine.SendEvent(States.Hide);
        }

        public void DuplexRibbon_On()
        {
            _duplexRibbon.StateMachine.SendEvent(States.On);
        }

        #endregion

        #region RapidRibbon state area

        public void RapidRibbon_Off()
        {
            _rapidRibbon.StateMachine.SendEvent(States.Off);
        }

        public void RapidRibbon_Show()
        {
            _rapidRibbon.StateMachine.SendEvent(States.Show);
        }

        public void RapidRibbon_Hide()
        {
            _rapidRibbon.StateMachine.SendEvent(States.Hide);
        }

        public void RapidRibbon_On()
        {
            _rapidRibbon.StateMachine.SendEvent(States.On);
        }

        #endregion

        #region RapidDuplexRibbon state area

        public void RapidDuplexRibbon_Off()
        {
            _rapidDuplexRibbon.StateMachine.SendEvent(States.Off);
        }

        public void RapidDuplexRibbon_On()
        {
            _rapidDuplexRibbon.StateMachine.SendEvent(States.On);
        }

        #endregion

        #region PerHourBonus state area

        public void PerHourBonus_Off()
        {
            _perHourBonus.StateMachine.SendEvent(States.Off);
        }

        public void PerHourBonus_On()
        {
            _perHourBonus.StateMachine.SendEvent(States.On);
        }

        #endregion

        #region ClamedAnim state area

        public void ClamedAnim_Off()
        {
            _clamedAnim.StateMachine.SendEvent(States.Off);
        }

        public void ClamedAnim_On()
        {
            _clamedAnim.StateMachine.SendEvent(States.On);
        }

        #endregion

        #region StatesBtnInfo state area

        public void StatesBtnInfo_Hide()
        {
            _statesBtnInfo.StateMachine.SendEvent(States.Hide);
        }

        public void StatesBtnInfo_Show()
        {
            _statesBtnInfo.StateMachine.SendEvent(States.Show);
        }

        #endregion

        #region InfoBtn state area

        public void InfoBtn_Up()
        {
            _infoBtn.StateMachine.SendEvent(States.Up);
        }

        #endregion

        /// <summary>
        /// Lookups follow the tree: dim first, then its children, then the nodes inside
        /// counterStates, perHourBonus, clamedAnim, statesBtnInfo, counter and timer, so each
        /// parent line must run before its children. Every field is set before
        /// base.InitializeComponents runs.
        /// </summary>
        protected override void InitializeComponents()
        {
            _dim = _sceneObject.FindById<ControlNode>("dim");
            _walkthroughFx = _dim.FindById<ControlNode>("walkthroughFx");
            _counterStates = _dim.FindById<ControlNode>("counterStates");
            _duplexRibbon = _dim.FindById<ControlNode>("duplexRibbon");
            _rapidRibbon = _dim.FindById<ControlNode>("rapidRibbon");
            _rapidDuplexRibbon = _dim.FindById<ControlNode>("rapidDuplexRibbon");
            _perHourBonus = _dim.FindById<ControlNode>("perHourBonus");
            _clamedAnim = _dim.FindById<ControlNode>("clamedAnim");
            _statesBtnInfo = _dim.FindById<ControlNode>("statesBtnInfo");
            _bonusesTooltipHolder = _dim.FindById<ContainerNode>("bonusesTooltipHolder");
            _counter = _counterStates.FindById<ControlNode>("counter");
            _timer = _counterStates.FindById<ControlNode>("timer");
            _retry = _counterStates.FindById<ButtonNode>("retry");
            _claim = _counterStates.FindById<ButtonNode>("claim");
            _coinsIncome = _counterStates.FindById<ControlNode>("coinsIncome");
            _rewardButton = _counterStates.FindById<ButtonNode>("rewardButton");
            _perHourValue = _perHourBonus.FindById<BitmapTextNode>("perHourValue");
            _claimedValue = _clamedAnim.FindById<BitmapTextNode>("claimedValue");
            _infoBtn = _statesBtnInfo.FindById<ButtonNode>("infoBtn");
            _counterTxt = _counter.FindById<BitmapTextNode>("counterTxt");
            _seconds = _timer.FindById<BitmapTextNode>("seconds");
            _minutes = _timer.FindById<BitmapTextNode>("minutes");
            _hours = _timer.FindById<BitmapTextNode>("hours");

            base.InitializeComponents();
        }

        /// <summary>
        /// One constant can serve several machines: "off" is sent to dim, timer, coinsIncome, the
        /// ribbons, perHourBonus and clamedAnim, and "show" and "hide" also go to the ribbons and
        /// statesBtnInfo. Each id must therefore be valid in every machine it reaches.
        /// </summary>
        public static class States
        {
            // dim
            public const string Default = "default";
            public const string On = "on";
            public const string Off = "off";
            public const string Dimmed = "dimmed";

            // walkthroughFx
            public const string Show = "show";

            // counterStates
            public const string ValueText = "valueText";
            public const string Retry = "retry";
            public const string ClaimForRotation = "claimForRotation";
            public const string Claim = "claim";
            public const string AnimBonus = "animBonus";
            public const string ClaimBtnAppear = "claimBtnAppear";
            public const string RotationJackpot = "rotationJackpot";
            public const string TimerAppear = "timerAppear";
            public const string Loading = "loading";
            public const string BonusesAppear = "bonusesAppear";

            // counter
            public const string Static = "static";
            public const string Anim = "anim";

            // retry & claim & rewardButton
            public const string Up = "up";

            // claim
            public const string Dis = "dis";

            // duplexRibbon & rapidRibbon & rapidDuplexRibbon & perHourBonus & clamedAnim & statesBtnInfo
            public const string Hide = "hide";
        }
    }
}
