/*
 * Drives a jackpot top bar with five prize pools (Ultimate, Super, Grand, Major, Minor), an info
 * button and an open button, all looked up by id in a scene object. InitializeComponents resolves
 * the node fields, and OnInitialize builds one JackpotToolTipItem per pool from those nodes and
 * wires the click handlers, so the nodes must be resolved before OnInitialize runs.
 * UpdateJackpotInfo writes prize and tooltip texts and records which pools are closed in
 * _closedJackpots. UpdateJackpotState reads that list, so it reflects the most recent
 * UpdateJackpotInfo call. The many small public methods send fixed event strings to the state
 * machine of the root or of one button.
 */
using ZALVETIA.Common.UI.Model.Jackpot;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;
using System.Collections.Generic;
using System.Linq;
using String = System.String;

namespace ZALVETIA.Common.UserInterface.Jackpot
{
    /// <summary>
    /// The attribute links the class to a scene resource path; every node this class uses is looked
    /// up by id under _sceneObject.
    /// </summary>
    [SceneResource("Jackpot/TopPanel/sceneTopBar.object")]
    public class JackpotTopPanel : LayoutUiControl
    {
        /// <summary>
        /// Tooltip most recently shown by ShowToolTip, which hides it before showing the next one.
        /// It is never set back to null once assigned.
        /// </summary>
        private JackpotToolTipItem _lastToolTipButton;
        /// <summary>
        /// Filled in OnInitialize with one entry for each of the five pools; JackpotPoolName.None
        /// has no entry, so lookups by None fall through the ContainsKey guards.
        /// </summary>
        private readonly Dictionary<JackpotPoolName, JackpotToolTipItem> _jackpotToolTips = new Dictionary<JackpotPoolName, JackpotToolTipItem>();
        /// <summary>
        /// Pools found missing or closed by the last UpdateJackpotInfo that got past its empty-list
        /// guard. It is cleared at the start of each such update and read by UpdateJackpotState.
        /// </summary>
        private readonly List<JackpotPoolName> _closedJackpots = new List<JackpotPoolName>();
        /// <summary>
        /// Format template for each pool's TxtInfo, captured the first time that pool is formatted.
        /// Without it the second update would format the already-filled text, which no longer holds
        /// the {0} placeholder.
        /// </summary>
        private readonly Dictionary<JackpotPoolName, String> _tooltipTemplates = new Dictionary<JackpotPoolName, String>();
        /// <summary>
        /// Null until the first SetJackpotMinorBet call, then it holds the label's original text
        /// for every later call.
        /// </summary>
        private String _betterAtListTemplate;

        /// <summary>
        /// Replaces the prize text for a pool that is missing from the pool list or marked closed.
        /// </summary>
        private const String ClosedJackpotText = "CLOSED";

        /// <summary>
        /// Raised on an info button click; subscribers are dropped in Dispose.
        /// </summary>
        public event Action InfoButtonClicked;
        /// <summary>
        /// Raised when _openBtn is clicked; subscribers are dropped in Dispose.
        /// </summary>
        public event Action HideButtonClicked;

        public JackpotTopPanel(AbstractNode node) : base(node) {}

        /// <summary>
        /// Writes the bet into the BetterAtList label using ToCommaSeparatedString.
        /// </summary>
        public void SetJackpotMinorBet(double bet)
        {
            // The label's text as first seen serves as the format template, and {0} receives the bet.
            if (_betterAtListTemplate == null)
                _betterAtListTemplate = _betterAtList_Text.TextRenderer.Text;
            // Because the template is kept apart from the label, repeated calls replace the bet
            // rather than formatting an already-formatted string.
            _betterAtList_Text.TextRenderer.Text = String.Format(_betterAtListTemplate, bet.ToCommaSeparatedString());
        }

        /// <summary>
        /// Pairs each pool button with its show, hide, active and inactive senders and its winner
        /// name node, then wires the button clicks.
        /// </summary>
        protected override void OnInitialize()
        {
            // Dictionary.Add throws when a key is already present, so these five entries expect
            // the map to be empty when this runs.
            _jackpotToolTips.Add(JackpotPoolName.Ultimate, new JackpotToolTipItem(Ultimate_InfoShow, Ultimate_InfoHide, Ultimate_Active, Ultimate_Inactive, _ultimate, _ultimateuser_nameName));
            _jackpotToolTips.Add(JackpotPoolName.Super, new JackpotToolTipItem(Super_InfoShow, Super_InfoHide, Super_Active, Super_Inactive, _super, _superuser_nameName));
            _jackpotToolTips.Add(JackpotPoolName.Grand, new JackpotToolTipItem(Grand_InfoShow, Grand_InfoHide, Grand_Active, Grand_Inactive, _grand, _granduser_nameName));
            _jackpotToolTips.Add(JackpotPoolName.Major, new JackpotToolTipItem(Major_InfoShow, Major_InfoHide, Major_Active, Major_Inactive, _major, _majoruser_nameName));
            _jackpotToolTips.Add(JackpotPoolName.Minor, new JackpotToolTipItem(Minor_InfoShow, Minor_InfoHide, Minor_Active, Minor_Inactive, _minor, _minoruser_nameName));

            // Pool buttons open their own tooltip; the info and open buttons only forward to this
            // panel's events.
            _infoBtn.Clicked += InfoBtnPressed;
            _ultimate.Clicked += () => ShowToolTip(JackpotPoolName.Ultimate);
            _super.Clicked += () => ShowToolTip(JackpotPoolName.Super);
            _grand.Clicked += () => ShowToolTip(JackpotPoolName.Grand);
            _major.Clicked += () => ShowToolTip(JackpotPoolName.Major);
            _minor.Clicked += () => ShowToolTip(JackpotPoolName.Minor);
            // A click on _openBtn raises HideButtonClicked; with no subscriber nothing happens.
            _openBtn.Clicked += () => HideButtonClicked?.Invoke();
        }

        /// <summary>
        /// Looks up a state of the root control's state machine by id; the States constants list
        /// the ids this class also sends as events.
        /// </summary>
        public AbstractState GetRootState(String stateId)
        {
            return _topPanelRoot.StateMachine.FindStateById(stateId);
        }

        /// <summary>
        /// Hides the previous tooltip, then shows the requested one and remembers it as the current
        /// one.
        /// </summary>
        private void ShowToolTip(JackpotPoolName name)
        {
            // This runs even when the same pool is clicked again, so that tooltip is hidden and
            // then shown again.
            if (_lastToolTipButton != null) 
                _lastToolTipButton.Hide();

            // For a name with no entry, the previous tooltip stays hidden and _lastToolTipButton
            // still points to it.
            if(_jackpotToolTips.ContainsKey(name))
            {
                _jackpotToolTips[name].Show();
                _lastToolTipButton = _jackpotToolTips[name];
            }
        }

        private void InfoBtnPressed()
        {
            InfoButtonClicked?.Invoke();
        }

        /// <summary>
        /// Refreshes the five prize labels and the five tooltip texts from the server lists.
        /// </summary>
        public void UpdateJackpotInfo(List<JackpotPoolInfo> jpPools, List<EligibleBet> bets)
        {
            // If either list is empty, nothing changes, including _closedJackpots from the
            // previous update. A null list throws here.
            if(jpPools.Count == 0 || bets.Count == 0)
                return;

            // Cleared before the GetPoolValue calls below, which add any pool found missing or
            // closed.
            _closedJackpots.Clear();

            _ultimatePoolCoins.TextRenderer.Text = GetPoolValue(jpPools, JackpotPoolName.Ultimate);
            _superPoolCoins.TextRenderer.Text = GetPoolValue(jpPools, JackpotPoolName.Super);
            _grandPoolCoins.TextRenderer.Text = GetPoolValue(jpPools, JackpotPoolName.Grand);
            _majorPoolCoins.TextRenderer.Text = GetPoolValue(jpPools, JackpotPoolName.Major);
            _minorPoolCoins.TextRenderer.Text = GetPoolValue(jpPools, JackpotPoolName.Minor);

            // The current text is passed in, but GetTooltipInfoText uses it only the first time a
            // pool is seen, as its template.
            _ultimateTxtInfo.TextRenderer.Text = GetTooltipInfoText(bets, JackpotPoolName.Ultimate, _ultimateTxtInfo.TextRenderer.Text);
            _superTxtInfo.TextRenderer.Text = GetTooltipInfoText(bets, JackpotPoolName.Super, _superTxtInfo.TextRenderer.Text);
            _grandTxtInfo.TextRenderer.Text = GetTooltipInfoText(bets, JackpotPoolName.Grand, _grandTxtInfo.TextRenderer.Text);
            _majorTxtInfo.TextRenderer.Text = GetTooltipInfoText(bets, JackpotPoolName.Major, _majorTxtInfo.TextRenderer.Text);
            _minorTxtInfo.TextRenderer.Text = GetTooltipInfoText(bets, JackpotPoolName.Minor, _minorTxtInfo.TextRenderer.Text);
        }

        /// <summary>
        /// The widget's text as first seen serves as the format template. Placeholder {0} receives the
        /// qualifying bet for this pool, or an empty string when no EligibleBet names it.
        /// </summary>
        private String GetTooltipInfoText(List<EligibleBet> bets, JackpotPoolName name, String infoText)
        {
            // If several EligibleBet entries name the same pool, only the first one is used.
            var bet = bets.FirstOrDefault(item => item.PoolName == name);
            // Stores the template only once per pool, so a later change to the widget text made
            // elsewhere is not picked up as a new template.
            if (!_tooltipTemplates.ContainsKey(name))
                _tooltipTemplates[name] = infoText;
            // Example: with template "Bet {0}" and no EligibleBet for Grand, the result is "Bet ".
            // String.Format throws if the template has a placeholder index above {0} or unbalanced
            // braces.
            return String.Format(_tooltipTemplates[name], bet == null ? "" : bet.Bet.ToCommaSeparatedString());
        }

        /// <summary>
        /// Returns the prize text for one pool. As a side effect it adds a missing or closed pool
        /// to _closedJackpots.
        /// </summary>
        private String GetPoolValue(List<JackpotPoolInfo> jackpotPools, JackpotPoolName poolName)
        {
            // The first entry with a matching Name wins; later duplicates are ignored.
            var pool = jackpotPools.FirstOrDefault(item => item.Name == poolName);
            // A pool absent from the list counts as closed, just like one whose Status is Closed.
            if (pool == null || pool.Status == PoolStatus.Closed)
            {
                _closedJackpots.Add(poolName);
                return ClosedJackpotText;
            }

            return pool.Prize.ToCommaSeparatedString();
        }

        /// <summary>
        /// Sets one pool's tooltip to active or inactive. A pool closed in the last update stays
        /// inactive whatever the caller asks for.
        /// </summary>
        public void UpdateJackpotState(JackpotPoolName jackpotName, bool active)
        {
            if (!_jackpotToolTips.ContainsKey(jackpotName))
                return;

            // Example: Super was closed in the last update, so UpdateJackpotState(Super, true)
            // still calls Inactivate.
            if (_closedJackpots.Contains(jackpotName) || !active)
            {
                _jackpotToolTips[jackpotName].Inactivate();
            }
            else
            {
                _jackpotToolTips[jackpotName].Activate();
            }
        }

        /// <summary>
        /// Builds a new map on every call, keyed by the pool's enum name (for example "Grand"),
        /// each value wrapping that pool's tooltip item.
        /// </summary>
        public Dictionary<String, IJackpotWinnerItem> GetWinnerItems()
        {
            var dic = new Dictionary<String, IJackpotWinnerItem>();
            // Enum.GetValues returns values ordered by their underlying number; the order does not
            // matter here because the result is a dictionary.
            foreach (var name in Enum.GetValues(typeof(JackpotPoolName)))
            {
                var jpName = (JackpotPoolName) name;

                // None is skipped explicitly, and any enum value without a tooltip entry is left
                // out of the map.
                if(jpName != JackpotPoolName.None && _jackpotToolTips.ContainsKey(jpName))
                    dic.Add(jpName.ToString(), new JackpotWinnerItem(_jackpotToolTips[jpName]));
            }

            return dic;
        }

        /// <summary>
        /// Releases the base first; on a managed dispose it also drops all subscribers of the two
        /// public events.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            base.Dispose (disposing);
            // When called from a finalizer (disposing false), the event fields are left untouched.
            if (true == disposing) 
            {
                InfoButtonClicked = null;
                HideButtonClicked = null;
            }
        }

        /// <summary>
        /// Event and state ids used by the scene's state machines. The senders below pass string
        /// literals, not these constants, so a constant and its sender must be changed together.
        /// </summary>
        public static class States
        {
            public const String Init = "init";
            public const String PoolsHide = "pools_hide";
            public const String PoolsShow = "pools_show";
            public const String BetHigher = "bet_higher";
            public const String Ultimate = "ultimate";
            public const String Super = "super";
            public const String Grand = "grand";
            public const String Major = "major";
            public const String Minor = "minor";
            public const String BetterChance = "better_chance";
            public const String BetterAtList = "better_at_list";
            public const String OnFireOff = "on_fire_off";
            public const String OnFireOn = "on_fire_on";
            public const String InitWinners = "init_winners";
            public const String ShowWinners = "show_winners";
            public const String InfoShow = "info_show";
            public const String InfoHide = "info_hide";
            public const String Active = "active";
            public const String Inactive = "inactive";
            public const String Up = "up";
        }
        /// <summary>
        /// The TopPanelRoot_ senders drive the root control's state machine; the pool senders
        /// further down drive each pool button's own state machine.
        /// </summary>
        public void TopPanelRoot_Init()
        {
            _topPanelRoot.StateMachine.SendEvent("init");
        }

        public void TopPanelRoot_PoolsHide()
        {
            _topPanelRoot.StateMachine.SendEvent("pools_hide");
        }

        public void TopPanelRoot_PoolsShow()
        {
            _topPanelRoot.StateMachine.SendEvent("pools_show");
        }

        public void TopPanelRoot_BetHigher()
        {
            _topPanelRoot.StateMachine.SendEvent("bet_higher");
        }

        public void TopPanelRoot_Ultimate()
        {
            _topPanelRoot.StateMachine.SendEvent("ultimate");
        }

        public void TopPanelRoot_Super()
        {
            _topPanelRoot.StateMachine.SendEvent("super");
        }

        public void TopPanelRoot_Grand()
        {
            _topPanelRoot.StateMachine.SendEvent("grand");
        }

        public void TopPanelRoot_Major()
        {
            _topPanelRoot.StateMachine.SendEvent("major");
        }

        public void TopPanelRoot_Minor()
        {
            _topPanelRoot.StateMachine.SendEvent("minor");
        }

        public void TopPanelRoot_BetterChance()
        {
            _topPanelRoot.StateMachine.SendEvent("better_chance");
        }

        public void TopPanelRoot_BetterAtList()
        {
            // The BetterAtList label itself is filled in by SetJackpotMinorBet.
            _topPanelRoot.StateMachine.SendEvent("better_at_list");
        }

        public void TopPanelRoot_OnFireOff()
        {
            _topPanelRoot.StateMachine.SendEvent("on_fire_off");
        }

        public void TopPanelRoot_OnFireOn()
        {
            _topPanelRoot.StateMachine.SendEvent("on_fire_on");
        }

        /// <summary>
        /// The Minor senders go to the Minor button's machine; the Grand, Ultimate, Super and Major
        /// groups below repeat the same seven events for their own buttons.
        /// </summary>
        public void Minor_InitWinners()
        {
            _minor.StateMachine.SendEvent("init_winners");
        }

        public void Minor_ShowWinners()
        {
            _minor.StateMachine.SendEvent("show_winners");
        }

        /// <summary>
        /// Passed to the Minor tooltip item in OnInitialize as its show action.
        /// </summary>
        public void Minor_InfoShow()
        {
            _minor.StateMachine.SendEvent("info_show");
        }

        public void Minor_InfoHide()
        {
            _minor.StateMachine.SendEvent("info_hide");
        }

        /// <summary>
        /// Passed to the Minor tooltip item in OnInitialize; UpdateJackpotState reaches it through
        /// Activate.
        /// </summary>
        public void Minor_Active()
        {
            _minor.StateMachine.SendEvent("active");
        }

        public void Minor_Inactive()
        {
            _minor.StateMachine.SendEvent("inactive");
        }

        public void Minor_Up()
        {
            _minor.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// The Grand senders go to the Grand button's own state machine.
        /// </summary>
        public void Grand_InitWinners()
        {
            _grand.StateMachine.SendEvent("init_winners");
        }

        public void Grand_ShowWinners()
        {
            _grand.StateMachine.SendEvent("show_winners");
        }

        public void Grand_InfoShow()
        {
            _grand.StateMachine.SendEvent("info_show");
        }

        public void Grand_InfoHide()
        {
            _grand.StateMachine.SendEvent("info_hide");
        }

        public void Grand_Active()
        {
            _grand.StateMachine.SendEvent("active");
        }

        public void Grand_Inactive()
        {
            _grand.StateMachine.SendEvent("inactive");
        }

        public void Grand_Up()
        {
            _grand.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// The Ultimate senders go to the Ultimate button's own state machine.
        /// </summary>
        public void Ultimate_InitWinners()
        {
            _ultimate.StateMachine.SendEvent("init_winners");
        }

        public void Ultimate_ShowWinners()
        {
            _ultimate.StateMachine.SendEvent("show_winners");
        }

        public void Ultimate_InfoShow()
        {
            _ultimate.StateMachine.SendEvent("info_show");
        }

        public void Ultimate_InfoHide()
        {
            _ultimate.StateMachine.SendEvent("info_hide");
        }

        public void Ultimate_Active()
        {
            _ultimate.StateMachine.SendEvent("active");
        }

        public void Ultimate_Inactive()
        {
            _ultimate.StateMachine.SendEvent("inactive");
        }

        public void Ultimate_Up()
        {
            _ultimate.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// The Super senders go to the Super button's own state machine.
        /// </summary>
        public void Super_InitWinners()
        {
            _super.StateMachine.SendEvent("init_winners");
        }

        public void Super_ShowWinners()
        {
            _super.StateMachine.SendEvent("show_winners");
        }

        public void Super_InfoShow()
        {
            _super.StateMachine.SendEvent("info_show");
        }

        public void Super_InfoHide()
        {
            _super.StateMachine.SendEvent("info_hide");
        }

        public void Super_Active()
        {
            _super.StateMachine.SendEvent("active");
        }

        public void Super_Inactive()
        {
            _super.StateMachine.SendEvent("inactive");
        }

        public void Super_Up()
        {
            _super.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// The Major senders go to the Major button's own state machine.
        /// </summary>
        public void Major_InitWinners()
        {
            _major.StateMachine.SendEvent("init_winners");
        }

        public void Major_ShowWinners()
        {
            _major.StateMachine.SendEvent("show_winners");
        }

        public void Major_InfoShow()
        {
            _major.StateMachine.SendEvent("info_show");
        }

        public void Major_InfoHide()
        {
            _major.StateMachine.SendEvent("info_hide");
        }

        public void Major_Active()
        {
            _major.StateMachine.SendEvent("active");
        }

        public void Major_Inactive()
        {
            _major.StateMachine.SendEvent("inactive");
        }

        public void Major_Up()
        {
            _major.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// The info and open buttons get only the "up" event from this class.
        /// </summary>
        public void InfoBtn_Up()
        {
            _infoBtn.StateMachine.SendEvent("up");
        }

        public void OpenBtn_Up()
        {
            _openBtn.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// Resolves every node field by id. The pool buttons are looked up first because their
        /// child nodes are searched inside each button, after which the base setup runs.
        /// </summary>
        protected override void InitializeComponents ()
        {
            _topPanelRoot = _sceneObject.FindById<ControlNode>("TopPanelRoot");
            _infoBtn = _sceneObject.FindById<ButtonNode>("InfoBtn");
            _openBtn = _sceneObject.FindById<ButtonNode>("OpenBtn");
            // Pool buttons are searched under the root control, while the info and open buttons
            // are searched in the whole scene object.
            _minor = _topPanelRoot.FindById<ButtonNode>("Minor");
            _grand = _topPanelRoot.FindById<ButtonNode>("Grand");
            _ultimate = _topPanelRoot.FindById<ButtonNode>("Ultimate");
            _super = _topPanelRoot.FindById<ButtonNode>("Super");
            _major = _topPanelRoot.FindById<ButtonNode>("Major");
            _forBigger = _topPanelRoot.FindById<BitmapTextNode>("ForBigger");
            _highBets = _topPanelRoot.FindById<BitmapTextNode>("HighBets");
            _betterAtList_Text = _topPanelRoot.FindById<BitmapTextNode>("BetterAtList_Text");
            // Children share the ids "user_name", "winner" and "TxtInfo" under every pool button;
            // searching inside each button is what keeps them apart.
            _minorPoolCoins = _minor.FindById<BitmapTextNode>("MinorPoolCoins");
            _grandPoolCoins = _grand.FindById<BitmapTextNode>("GrandPoolCoins");
            _ultimatePoolCoins = _ultimate.FindById<BitmapTextNode>("UltimatePoolCoins");
            _superPoolCoins = _super.FindById<BitmapTextNode>("SuperPoolCoins");
            _majorPoolCoins = _major.FindById<BitmapTextNode>("MajorPoolCoins");
            _minoruser_name = _minor.FindById<RenderStatesNode>("user_name");
            _granduser_name = _grand.FindById<RenderStatesNode>("user_name");
            _ultimateuser_name = _ultimate.FindById<RenderStatesNode>("user_name");
            _superuser_name = _super.FindById<RenderStatesNode>("user_name");
            _majoruser_name = _major.FindById<RenderStatesNode>("user_name");
            _minorwinner = _minor.FindById<BitmapTextNode>("winner");
            _grandwinner = _grand.FindById<BitmapTextNode>("winner");
            _ultimatewinner = _ultimate.FindById<BitmapTextNode>("winner");
            _superwinner = _super.FindById<BitmapTextNode>("winner");
            _majorwinner = _major.FindById<BitmapTextNode>("winner");
            _minorTxtInfo = _minor.FindById<MultilineBitmapTextNode>("TxtInfo");
            _grandTxtInfo = _grand.FindById<MultilineBitmapTextNode>("TxtInfo");
            _ultimateTxtInfo = _ultimate.FindById<MultilineBitmapTextNode>("TxtInfo");
            _superTxtInfo = _super.FindById<MultilineBitmapTextNode>("TxtInfo");
            _majorTxtInfo = _major.FindById<MultilineBitmapTextNode>("TxtInfo");
            // Each Name text node lies inside its pool's user_name node, so that node must be
            // resolved first.
            _minoruser_nameName = _minoruser_name.FindById<TtfTextNode>("Name");
            _granduser_nameName = _granduser_name.FindById<TtfTextNode>("Name");
            _ultimateuser_nameName = _ultimateuser_name.FindById<TtfTextNode>("Name");
            _superuser_nameName = _superuser_name.FindById<TtfTextNode>("Name");
            _majoruser_nameName = _majoruser_name.FindById<TtfTextNode>("Name");
            base.InitializeComponents ();
        }

        /// <summary>
        /// Node references assigned in InitializeComponents; they are protected so derived classes
        /// can use them.
        /// </summary>
        protected ControlNode _topPanelRoot;
        protected ButtonNode _infoBtn;
        protected ButtonNode _openBtn;
        protected ButtonNode _minor;
        protected ButtonNode _grand;
        protected ButtonNode _ultimate;
        protected ButtonNode _super;
        protected ButtonNode _major;
        protected BitmapTextNode _forBigger;
        protected BitmapTextNode _highBets;
        protected BitmapTextNode _betterAtList_Text;
        protected BitmapTextNode _minorPoolCoins;
        protected BitmapTextNode _grandPoolCoins;
        protected BitmapTextNode _ultimatePoolCoins;
        protected BitmapTextNode _superPoolCoins;
        protected BitmapTextNode _majorPoolCoins;
        protected RenderStatesNode _minoruser_name;
        protected RenderStatesNode _granduser_name;
        protected RenderStatesNode _ultimateuser_name;
        protected RenderStatesNode _superuser_name;
        protected RenderStatesNode _majoruser_name;
        protected BitmapTextNode _minorwinner;
        protected BitmapTextNode _grandwinner;
        protected BitmapTextNode _ultimatewinner;
        protected BitmapTextNode _superwinner;
        protected BitmapTextNode _majorwinner;
        protected MultilineBitmapTextNode _minorTxtInfo;
        protected MultilineBitmapTextNode _grandTxtInfo;
        protected MultilineBitmapTextNode _ultimateTxtInfo;
        protected MultilineBitmapTextNode _superTxtInfo;
        protected MultilineBitmapTextNode _majorTxtInfo;
        protected TtfTextNode _minoruser_nameName;
        protected TtfTextNode _granduser_nameName;
        protected TtfTextNode _ultimateuser_nameName;
        protected TtfTextNode _superuser_nameName;
        protected TtfTextNode _majoruser_nameName;
    }
}
