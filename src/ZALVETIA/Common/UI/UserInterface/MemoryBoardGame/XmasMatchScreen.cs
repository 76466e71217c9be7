/*
 * Builds a memory-board popup screen from a scene object and lets game code drive it through
 * methods and events. InitializeComponents resolves every named node in the scene tree, and
 * OnInitialize then gathers the 28 item and 28 fox containers into index-ordered lists and turns
 * button clicks into C# events. The rest is a set of thin wrappers. Each one sends a fixed event
 * string to a node's state machine, either fire-and-forget or as an awaitable, cancellable task.
 * The only state the class keeps itself is a flag that stops the top-panel hide and show events
 * from being sent twice in a row.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    /// <summary>
    /// Binds the screen to this scene object with the wide-screen aspect. Every id passed to
    /// FindById in InitializeComponents has to exist somewhere under it.
    /// </summary>
    [SceneResource("XmasMatch/MemoryBoardGameBoard/scene.object", SceneAspect.WithWideScreen)]
    public class XmasMatchScreen : PopupV3Layout<Unit>, IMemoryBoardGameScreen
    {
        /// <summary>
        /// Set by ShiftTopPanelUp and cleared by RestoreTopPanelPosition. It records which
        /// top-panel event was sent last, so a repeated request in the same direction sends
        /// nothing.
        /// </summary>
        private bool _topPanelShifted;

        /// <summary>
        /// Root of most lookups in InitializeComponents; almost every other node is found beneath
        /// it, directly or through a child.
        /// </summary>
        protected ControlNode _screenStates;
        protected BoundsLayoutElementNode _boardContent;
        protected ControlNode _elfFS;
        protected ControlNode _elfSounds;
        protected ControlNode _postAnim;
        protected RenderStatesNode _lamps;
        protected ControlNode _mail_popup;
        protected ControlNode _particlesState;
        protected BoundsLayoutElementNode _background;
        protected ControlNode _fadeStates;
        protected ControlNode _soundAmount;
        protected ControlNode _soundBg;
        /// <summary>
        /// These fields are declared in the order the scene lookups run (for example 0, 7, 14, 21,
        /// 3), not in numeric order. The numeric order is rebuilt in OnInitialize.
        /// </summary>
        protected ContainerNode _item0;
        protected ContainerNode _item7;
        protected ContainerNode _item14;
        protected ContainerNode _item21;
        protected ContainerNode _item3;
        protected ContainerNode _item1;
        protected ContainerNode _item2;
        protected ContainerNode _item4;
        protected ContainerNode _item5;
        protected ContainerNode _item6;
        protected ContainerNode _fox0;
        protected ContainerNode _fox3;
        protected ContainerNode _fox1;
        protected ContainerNode _fox2;
        protected ContainerNode _fox4;
        protected ContainerNode _fox5;
        protected ContainerNode _fox6;
        protected ContainerNode _item10;
        protected ContainerNode _item8;
        protected ContainerNode _item9;
        protected ContainerNode _item11;
        protected ContainerNode _item12;
        protected ContainerNode _item13;
        protected ContainerNode _fox7;
        protected ContainerNode _fox10;
        protected ContainerNode _fox8;
        protected ContainerNode _fox9;
        protected ContainerNode _fox11;
        protected ContainerNode _fox12;
        protected ContainerNode _fox13;
        protected ContainerNode _item17;
        protected ContainerNode _item15;
        protected ContainerNode _item16;
        protected ContainerNode _item18;
        protected ContainerNode _item19;
        protected ContainerNode _item20;
        protected ContainerNode _fox14;
        protected ContainerNode _fox17;
        protected ContainerNode _fox15;
        protected ContainerNode _fox16;
        protected ContainerNode _fox18;
        protected ContainerNode _fox19;
        protected ContainerNode _fox20;
        protected ContainerNode _item24;
        protected ContainerNode _item22;
        protected ContainerNode _item23;
        protected ContainerNode _item25;
        protected ContainerNode _item26;
        protected ContainerNode _item27;
        protected ContainerNode _fox21;
        protected ContainerNode _fox24;
        protected ContainerNode _fox22;
        protected ContainerNode _fox23;
        protected ContainerNode _fox25;
        protected ContainerNode _fox26;
        protected ContainerNode _fox27;
        protected ControlNode _plant;
        protected ControlNode _fox_coins;
        protected ControlNode _top_panel_anim;
        protected ControlNode _extraPickAnimation;
        protected ContainerNode _walkthroughHolder;
        protected ControlNode _tooltip_water;
        protected ControlNode _tooltip;
        protected ControlNode _elfidle;
        /// <summary>
        /// The lamp nodes are not all one type: some are containers and some are sprites. Each
        /// field type must match the generic argument its FindById call uses.
        /// </summary>
        protected ContainerNode _lamp_22;
        protected ContainerNode _lamp_21;
        protected ContainerNode _lamp_20;
        protected ContainerNode _lamp_19;
        protected ContainerNode _lamp_18;
        protected ContainerNode _lamp_17;
        protected SpriteNode _lamp_16;
        protected ContainerNode _lamp_15;
        protected ContainerNode _lamp_14;
        protected SpriteNode _lamp_13;
        protected ContainerNode _lamp_12;
        protected ContainerNode _lamp_11;
        protected SpriteNode _lamp_10;
        protected ContainerNode _lamp_09;
        protected ContainerNode _lamp_08;
        protected SpriteNode _lamp_07;
        protected ContainerNode _lamp_06;
        protected ContainerNode _lamp_05;
        protected SpriteNode _lamp_04;
        protected ContainerNode _lamp_03;
        protected ContainerNode _lamp_01;
        protected SpriteNode _lamp_02;
        protected ButtonNode _firsteStateBt;
        protected ButtonNode _fade;
        protected ButtonNode _btn;
        protected ContainerNode _top_panel;
        /// <summary>
        /// Names like this one join a parent name to a child id. The scene reuses the ids
        /// "particlesState", "background" and "animation" under different parents, so each copy
        /// needs its own field.
        /// </summary>
        protected ControlNode _extraPickAnimationparticlesState;
        protected ContainerNode _cyrcle3;
        protected RenderStatesNode _bird;
        protected ButtonNode _buyMoreBtn;
        protected ButtonNode _goSpin;
        protected ControlNode _backgroundbackground;
        protected BoundsLayoutElementNode _fadeStatesbackground;
        protected ControlNode _animation;
        protected ControlNode _fadeStatesbackgroundbackground;
        protected ContainerNode _topPanelHolder;
        protected ContainerNode _bird_body;
        protected ControlNode _backgroundanimation;
        protected ContainerNode _wings_to_fly;

        /// <summary>
        /// Exposes the resolved container so outside code can place its own content inside the top
        /// panel. It returns whatever InitializeComponents found.
        /// </summary>
        public ContainerNode TopPanelHolder
        {
            get { return _topPanelHolder; }
        }

        /// <summary>
        /// Exposes the background layout node typed as a ContainerNode.
        /// </summary>
        public ContainerNode BgHolder
        {
            get { return _background; }
        }

        public ContainerNode WalkthroughHolder
        {
            get { return _walkthroughHolder; }
        }

        /// <summary>
        /// Both lists are filled only in OnInitialize and are null before it runs. Index i holds
        /// the node whose name ends in i, so ItemsList[5] is _item5 and HoldersList[5] is _fox5.
        /// </summary>
        public List<ContainerNode> ItemsList { get; private set; }
        public List<ContainerNode> HoldersList { get; private set; }

        /// <summary>
        /// Raised from the button handlers wired in OnInitialize. PlantAnimEnd is raised directly
        /// by the plant button and by SetPlantState(true), not when any animation finishes.
        /// </summary>
        public event System.Action FadeClicked;
        public event System.Action PlantAnimEnd;
        public event System.Action DisabledStateBtnClicked;
        public event System.Action FirstStateBtnClicked;
        public event System.Action BuyMoreBtnClicked;

        public XmasMatchScreen(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Needs the node fields already assigned by InitializeComponents. A button left null there
        /// would throw here when its Clicked handler is attached.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Puts the items in numeric order, so list positions match the numbers in the scene
            // ids even though the fields were resolved out of order.
            ItemsList = new List<ContainerNode>() { _item0, _item1, _item2, _item3, _item4, _item5, _item6, _item7, _item8, _item9, _item10, _item11, _item12, _item13, _item14, _item15, _item16, _item17, _item18, _item19, _item20, _item21, _item22, _item23, _item24, _item25, _item26, _item27 };
            // Fox holders are listed in the same 0–27 order, so an item and its holder share one
            // list index.
            HoldersList = new List<ContainerNode>() { _fox0, _fox1, _fox2, _fox3, _fox4, _fox5, _fox6, _fox7, _fox8, _fox9, _fox10, _fox11, _fox12, _fox13, _fox14, _fox15, _fox16, _fox17, _fox18, _fox19, _fox20, _fox21, _fox22, _fox23, _fox24, _fox25, _fox26, _fox27 };

            // Each lambda reads the event at the moment of the click. Handlers added to
            // FadeClicked later are still called, and with no subscriber the null-conditional call
            // does nothing.
            _fade.Clicked += () =>
            {
                FadeClicked?.Invoke();
            };
            // The plant button calls ShowPlantAnim, which raises PlantAnimEnd right away; no
            // state-machine event is sent to _plant here.
            _btn.Clicked += ShowPlantAnim;
            _firsteStateBt.Clicked += () =>
            {
                FirstStateBtnClicked?.Invoke();
            };

            _buyMoreBtn.Clicked += () =>
            {
                BuyMoreBtnClicked?.Invoke();
            };

            // The goSpin button inside the tooltip is reported as DisabledStateBtnClicked, not
            // under a name of its own.
            _goSpin.Clicked += () =>
            {
                DisabledStateBtnClicked?.Invoke();
            };
        }

        /// <summary>
        /// Indexes 0 through 6 count as overlapping the top area. For example 6 gives true and 7
        /// gives false, and any negative index also gives true because no lower bound is checked.
        /// </summary>
        public bool OverlapsTopArea(int index)
        {
            return index < 7;
        }

        /// <summary>
        /// Sends hide_top_panel only when the panel is not already recorded as shifted. A second
        /// call before RestoreTopPanelPosition sends nothing.
        /// </summary>
        public void ShiftTopPanelUp()
        {
            if (_topPanelShifted)
            {
                return;
            }

            // The flag is set before the event is sent, so a call made again from inside that send
            // sees the panel as already shifted and returns.
            _topPanelShifted = true;
            TopPanelAnim_HideTopPanel();
        }

        /// <summary>
        /// Mirror of ShiftTopPanelUp: it sends show_top_panel only when a hide was recorded, so
        /// calling it first, or twice, sends nothing.
        /// </summary>
        public void RestoreTopPanelPosition()
        {
            if (!_topPanelShifted)
            {
                return;
            }

            _topPanelShifted = false;
            TopPanelAnim_ShowTopPanel();
        }

        /// <summary>
        /// Only raises PlantAnimEnd; subscribers see it at once, with no wait on any animation.
        /// </summary>
        private void ShowPlantAnim()
        {
            PlantAnimEnd?.Invoke();
        }

        /// <summary>
        /// Shows the tooltip and then the fade layer, the same two events ShowDisabledBoardState
        /// sends. HideScreenInactiveState undoes them in the same order.
        /// </summary>
        public void SetScreenInactiveState()
        {
            Tooltip_Show();
            FadeStates_Show();
        }

        public void HideScreenInactiveState()
        {
            Tooltip_Hide();
            FadeStates_Hide();
        }

        /// <summary>
        /// Passing false does nothing: no event is sent and no plant state is reset.
        /// </summary>
        public void SetPlantState(bool isPlant)
        {
            if (isPlant)
            {
                ShowPlantAnim();
            }
        }

        /// <summary>
        /// Posts coins_toss to the fox_coins state machine and returns a task that also ends if the
        /// token is cancelled. The token is passed to both calls.
        /// </summary>
        public Task ShowCoinsFoxAnimAsync(CancellationToken token)
        {
            return _fox_coins
                .PostStateMachineEventAsync("coins_toss", token)
                .WithCancellation(token);
        }

        /// <summary>
        /// Same pattern as ShowCoinsFoxAnimAsync, posting "start" to the extra-pick animation node.
        /// </summary>
        public Task ShowExtraPickAnimAsync(CancellationToken token)
        {
            return _extraPickAnimation
                .PostStateMachineEventAsync("start", token)
                .WithCancellation(token);
        }

        public void ShowActiveBoardState()
        {
            ScreenStates_ActiveState();
        }

        /// <summary>
        /// Sends the same two events as SetScreenInactiveState. It does not send disableState to
        /// _screenStates; that is done only by ScreenStates_DisableState.
        /// </summary>
        public void ShowDisabledBoardState()
        {
            Tooltip_Show();
            FadeStates_Show();
        }

        /// <summary>
        /// Switches the screen state machine to its first-state branch; the event name keeps the
        /// scene's own spelling, "firsteState".
        /// </summary>
        public void ShowFirstBoardState()
        {
            ScreenStates_FirsteState();
        }

        public void ShowTooltipWaterAnimState()
        {
            TooltipWater_Anim();
        }

        public void ShowTooltipWaterDefaultState()
        {
            TooltipWater_Default();
        }

        /// <summary>
        /// Posts mail_out to the mail popup and returns a cancellable task. MailPopup_MailOut sends
        /// the same event synchronously and returns nothing to await.
        /// </summary>
        public Task ShowWelcomeAnimation(CancellationToken token)
        {
            return _mail_popup
                .PostStateMachineEventAsync("mail_out", token)
                .WithCancellation(token);
        }

        /// <summary>
        /// Returns true every time, whatever the current board or popup state.
        /// </summary>
        public override bool OnNavigateBack()
        {
            return true;
        }

        /// <summary>
        /// These constants hold the same strings the wrapper methods below pass as literals. The
        /// methods do not read these constants, so changing a value here does not change what any
        /// method sends.
        /// </summary>
        public static class States
        {
			public const string ActiveState = "activeState";
			public const string FirsteState = "firsteState";
			public const string DisableState = "disableState";
			public const string Hide = "hide";
			public const string Show = "show";
			public const string ShowFade = "showFade";
			public const string Up = "up";
			public const string Hower = "hower";
			public const string Default = "default";
			public const string PlaySound = "playSound";
			public const string SoundOff = "soundOff";
			public const string Episode1 = "episode1";
			public const string Episode2 = "episode2";
			public const string Dis = "dis";
			public const string IdleRepeat = "idle_repeat";
			public const string StaticTopPanel = "static_top_panel";
			public const string HideTopPanel = "hide_top_panel";
			public const string ShowTopPanel = "show_top_panel";
			public const string Start = "start";
			public const string Anim = "anim";
			public const string Idle = "idle";
			public const string CoinsToss = "coins_toss";
			public const string IdlePopup = "idle_popup";
			public const string Empty = "empty";
			public const string CoinsTossRepeat = "coins_toss_repeat";
			public const string Pause = "pause";
			public const string Play = "play";
			public const string Off = "off";
			public const string On = "on";
			public const string MailIn = "mail_in";
			public const string MailOut = "mail_out";
        }

		/// <summary>
		/// Every wrapper from here on sends one fixed event to one node's state machine with
		/// SendEvent and returns at once. What each event does is defined in the scene.
		/// </summary>
		public void ScreenStates_ActiveState()
		{
		    _screenStates.StateMachine.SendEvent("activeState");
		}

		public void ScreenStates_FirsteState()
		{
		    _screenStates.StateMachine.SendEvent("firsteState");
		}

		public void ScreenStates_DisableState()
		{
		    _screenStates.StateMachine.SendEvent("disableState");
		}

		/// <summary>
		/// Fade visibility is changed on _fadeStates; the Fade_ wrappers below send to the _fade
		/// button inside it.
		/// </summary>
		public void FadeStates_Hide()
		{
		    _fadeStates.StateMachine.SendEvent("hide");
		}

		public void FadeStates_Show()
		{
		    _fadeStates.StateMachine.SendEvent("show");
		}

		public void FadeStates_ShowFade()
		{
		    _fadeStates.StateMachine.SendEvent("showFade");
		}

		/// <summary>
		/// "up" and "dis" are reused on several buttons (_btn, _buyMoreBtn, _goSpin,
		/// _firsteStateBt), each going to that button's own state machine.
		/// </summary>
		public void Fade_Up()
		{
		    _fade.StateMachine.SendEvent("up");
		}

		public void Fade_Hower()
		{
		    _fade.StateMachine.SendEvent("hower");
		}

		public void SoundAmount_Default()
		{
		    _soundAmount.StateMachine.SendEvent("default");
		}

		public void SoundAmount_PlaySound()
		{
		    _soundAmount.StateMachine.SendEvent("playSound");
		}

		public void SoundBg_SoundOff()
		{
		    _soundBg.StateMachine.SendEvent("soundOff");
		}

		public void SoundBg_Episode1()
		{
		    _soundBg.StateMachine.SendEvent("episode1");
		}

		public void SoundBg_Episode2()
		{
		    _soundBg.StateMachine.SendEvent("episode2");
		}

		public void Plant_Default()
		{
		    _plant.StateMachine.SendEvent("default");
		}

		public void Plant_Show()
		{
		    _plant.StateMachine.SendEvent("show");
		}

		public void Plant_Hide()
		{
		    _plant.StateMachine.SendEvent("hide");
		}

		public void Btn_Up()
		{
		    _btn.StateMachine.SendEvent("up");
		}

		public void Btn_Dis()
		{
		    _btn.StateMachine.SendEvent("dis");
		}

		public void FoxCoins_Hide()
		{
		    _fox_coins.StateMachine.SendEvent("hide");
		}

		public void FoxCoins_IdleRepeat()
		{
		    _fox_coins.StateMachine.SendEvent("idle_repeat");
		}

		/// <summary>
		/// These three events drive the top-panel animation. ShiftTopPanelUp and
		/// RestoreTopPanelPosition send the hide and show events with their guard, while these
		/// public wrappers send with no check and leave _topPanelShifted unchanged.
		/// </summary>
		public void TopPanelAnim_StaticTopPanel()
		{
		    _top_panel_anim.StateMachine.SendEvent("static_top_panel");
		}

		public void TopPanelAnim_HideTopPanel()
		{
		    _top_panel_anim.StateMachine.SendEvent("hide_top_panel");
		}

		public void TopPanelAnim_ShowTopPanel()
		{
		    _top_panel_anim.StateMachine.SendEvent("show_top_panel");
		}

		public void ExtraPickAnimation_Hide()
		{
		    _extraPickAnimation.StateMachine.SendEvent("hide");
		}

		public void ExtraPickAnimation_Start()
		{
		    _extraPickAnimation.StateMachine.SendEvent("start");
		}

		public void TooltipWater_Default()
		{
		    _tooltip_water.StateMachine.SendEvent("default");
		}

		public void TooltipWater_Anim()
		{
		    _tooltip_water.StateMachine.SendEvent("anim");
		}

		public void Tooltip_Hide()
		{
		    _tooltip.StateMachine.SendEvent("hide");
		}

		public void Tooltip_Show()
		{
		    _tooltip.StateMachine.SendEvent("show");
		}

		public void BuyMoreBtn_Up()
		{
		    _buyMoreBtn.StateMachine.SendEvent("up");
		}

		public void BuyMoreBtn_Dis()
		{
		    _buyMoreBtn.StateMachine.SendEvent("dis");
		}

		public void GoSpin_Up()
		{
		    _goSpin.StateMachine.SendEvent("up");
		}

		public void GoSpin_Dis()
		{
		    _goSpin.StateMachine.SendEvent("dis");
		}

		/// <summary>
		/// Sent to the elfFS node; _elfidle is found beneath elfFS but has its own state machine
		/// with a separate set of events.
		/// </summary>
		public void ElfFS_Idle()
		{
		    _elfFS.StateMachine.SendEvent("idle");
		}

		public void ElfFS_CoinsToss()
		{
		    _elfFS.StateMachine.SendEvent("coins_toss");
		}

		public void ElfFS_IdlePopup()
		{
		    _elfFS.StateMachine.SendEvent("idle_popup");
		}

		public void ElfFS_Empty()
		{
		    _elfFS.StateMachine.SendEvent("empty");
		}

		/// <summary>
		/// Shares "coins_toss" and "idle" with ElfFS but sends them to the nested elfidle state
		/// machine.
		/// </summary>
		public void Elfidle_Default()
		{
		    _elfidle.StateMachine.SendEvent("default");
		}

		public void Elfidle_CoinsToss()
		{
		    _elfidle.StateMachine.SendEvent("coins_toss");
		}

		public void Elfidle_Idle()
		{
		    _elfidle.StateMachine.SendEvent("idle");
		}

		public void Elfidle_CoinsTossRepeat()
		{
		    _elfidle.StateMachine.SendEvent("coins_toss_repeat");
		}

		public void Elfidle_IdleRepeat()
		{
		    _elfidle.StateMachine.SendEvent("idle_repeat");
		}

		public void ElfSounds_Pause()
		{
		    _elfSounds.StateMachine.SendEvent("pause");
		}

		public void ElfSounds_Play()
		{
		    _elfSounds.StateMachine.SendEvent("play");
		}

		public void PostAnim_Off()
		{
		    _postAnim.StateMachine.SendEvent("off");
		}

		public void PostAnim_On()
		{
		    _postAnim.StateMachine.SendEvent("on");
		}

		/// <summary>
		/// These three wrappers send to the same mail_popup node that ShowWelcomeAnimation posts
		/// to; the first-state button is found inside that popup.
		/// </summary>
		public void MailPopup_MailIn()
		{
		    _mail_popup.StateMachine.SendEvent("mail_in");
		}

		public void MailPopup_MailOut()
		{
		    _mail_popup.StateMachine.SendEvent("mail_out");
		}

		public void MailPopup_Empty()
		{
		    _mail_popup.StateMachine.SendEvent("empty");
		}

		public void FirsteStateBt_Up()
		{
		    _firsteStateBt.StateMachine.SendEvent("up");
		}

		public void FirsteStateBt_Dis()
		{
		    _firsteStateBt.StateMachine.SendEvent("dis");
		}
        /// <summary>
        /// Each lookup searches under a node found earlier, so parents must be resolved before
        /// their children. For example, _boardContent needs _screenStates, and _elfidle needs
        /// _elfFS. base.InitializeComponents runs only after every field is assigned.
        /// </summary>
        protected override void InitializeComponents()
        {
			_screenStates = _sceneObject.FindById<ControlNode>("ScreenStates");
			// Everything on the board (items, fox holders, background, tooltips) is looked up
			// under boardContent rather than the scene root.
			_boardContent = _screenStates.FindById<BoundsLayoutElementNode>("boardContent");
			_elfFS = _screenStates.FindById<ControlNode>("elfFS");
			_elfSounds = _screenStates.FindById<ControlNode>("elfSounds");
			_postAnim = _screenStates.FindById<ControlNode>("postAnim");
			_lamps = _screenStates.FindById<RenderStatesNode>("lamps");
			_mail_popup = _screenStates.FindById<ControlNode>("mail_popup");
			_particlesState = _screenStates.FindById<ControlNode>("particlesState");
			// Finds "background" under boardContent. The same id is looked up again under
			// _background and _fadeStates below, which gives three different nodes.
			_background = _boardContent.FindById<BoundsLayoutElementNode>("background");
			_fadeStates = _boardContent.FindById<ControlNode>("fadeStates");
			_soundAmount = _boardContent.FindById<ControlNode>("soundAmount");
			_soundBg = _boardContent.FindById<ControlNode>("soundBg");
			_item0 = _boardContent.FindById<ContainerNode>("item0");
			_item7 = _boardContent.FindById<ContainerNode>("item7");
			_item14 = _boardContent.FindById<ContainerNode>("item14");
			_item21 = _boardContent.FindById<ContainerNode>("item21");
			_item3 = _boardContent.FindById<ContainerNode>("item3");
			_item1 = _boardContent.FindById<ContainerNode>("item1");
			_item2 = _boardContent.FindById<ContainerNode>("item2");
			_item4 = _boardContent.FindById<ContainerNode>("item4");
			_item5 = _boardContent.FindById<ContainerNode>("item5");
			_item6 = _boardContent.FindById<ContainerNode>("item6");
			_fox0 = _boardContent.FindById<ContainerNode>("fox0");
			_fox3 = _boardContent.FindById<ContainerNode>("fox3");
			_fox1 = _boardContent.FindById<ContainerNode>("fox1");
			_fox2 = _boardContent.FindById<ContainerNode>("fox2");
			_fox4 = _boardContent.FindById<ContainerNode>("fox4");
			_fox5 = _boardContent.FindById<ContainerNode>("fox5");
			_fox6 = _boardContent.FindById<ContainerNode>("fox6");
			_item10 = _boardContent.FindById<ContainerNode>("item10");
			_item8 = _boardContent.FindById<ContainerNode>("item8");
			_item9 = _boardContent.FindById<ContainerNode>("item9");
			_item11 = _boardContent.FindById<ContainerNode>("item11");
			_item12 = _boardContent.FindById<ContainerNode>("item12");
			_item13 = _boardContent.FindById<ContainerNode>("item13");
			_fox7 = _boardContent.FindById<ContainerNode>("fox7");
			_fox10 = _boardContent.FindById<ContainerNode>("fox10");
			_fox8 = _boardContent.FindById<ContainerNode>("fox8");
			_fox9 = _boardContent.FindById<ContainerNode>("fox9");
			_fox11 = _boardContent.FindById<ContainerNode>("fox11");
			_fox12 = _boardContent.FindById<ContainerNode>("fox12");
			_fox13 = _boardContent.FindById<ContainerNode>("fox13");
			_item17 = _boardContent.FindById<ContainerNode>("item17");
			_item15 = _boardContent.FindById<ContainerNode>("item15");
			_item16 = _boardContent.FindById<ContainerNode>("item16");
			_item18 = _boardContent.FindById<ContainerNode>("item18");
			_item19 = _boardContent.FindById<ContainerNode>("item19");
			_item20 = _boardContent.FindById<ContainerNode>("item20");
			_fox14 = _boardContent.FindById<ContainerNode>("fox14");
			_fox17 = _boardContent.FindById<ContainerNode>("fox17");
			_fox15 = _boardContent.FindById<ContainerNode>("fox15");
			_fox16 = _boardContent.FindById<ContainerNode>("fox16");
			_fox18 = _boardContent.FindById<ContainerNode>("fox18");
			_fox19 = _boardContent.FindById<ContainerNode>("fox19");
			_fox20 = _boardContent.FindById<ContainerNode>("fox20");
			_item24 = _boardContent.FindById<ContainerNode>("item24");
			_item22 = _boardContent.FindById<ContainerNode>("item22");
			_item23 = _boardContent.FindById<ContainerNode>("item23");
			_item25 = _boardContent.FindById<ContainerNode>("item25");
			_item26 = _boardContent.FindById<ContainerNode>("item26");
			_item27 = _boardContent.FindById<ContainerNode>("item27");
			_fox21 = _boardContent.FindById<ContainerNode>("fox21");
			_fox24 = _boardContent.FindById<ContainerNode>("fox24");
			_fox22 = _boardContent.FindById<ContainerNode>("fox22");
			_fox23 = _boardContent.FindById<ContainerNode>("fox23");
			_fox25 = _boardContent.FindById<ContainerNode>("fox25");
			_fox26 = _boardContent.FindById<ContainerNode>("fox26");
			_fox27 = _boardContent.FindById<ContainerNode>("fox27");
			_plant = _boardContent.FindById<ControlNode>("plant");
			_fox_coins = _boardContent.FindById<ControlNode>("fox_coins");
			_top_panel_anim = _boardContent.FindById<ControlNode>("top_panel_anim");
			_extraPickAnimation = _boardContent.FindById<ControlNode>("extraPickAnimation");
			_walkthroughHolder = _boardContent.FindById<ContainerNode>("walkthroughHolder");
			_tooltip_water = _boardContent.FindById<ControlNode>("tooltip_water");
			_tooltip = _boardContent.FindById<ControlNode>("tooltip");
			// elfidle is searched for under elfFS, not boardContent, so moving it in the scene
			// means changing the parent used here.
			_elfidle = _elfFS.FindById<ControlNode>("elfidle");
			// Lamps are found under the lamps render-states node, in descending order from 22 to
			// 01, with 02 last.
			_lamp_22 = _lamps.FindById<ContainerNode>("lamp_22");
			_lamp_21 = _lamps.FindById<ContainerNode>("lamp_21");
			_lamp_20 = _lamps.FindById<ContainerNode>("lamp_20");
			_lamp_19 = _lamps.FindById<ContainerNode>("lamp_19");
			_lamp_18 = _lamps.FindById<ContainerNode>("lamp_18");
			_lamp_17 = _lamps.FindById<ContainerNode>("lamp_17");
			_lamp_16 = _lamps.FindById<SpriteNode>("lamp_16");
			_lamp_15 = _lamps.FindById<ContainerNode>("lamp_15");
			_lamp_14 = _lamps.FindById<ContainerNode>("lamp_14");
			_lamp_13 = _lamps.FindById<SpriteNode>("lamp_13");
			_lamp_12 = _lamps.FindById<ContainerNode>("lamp_12");
			_lamp_11 = _lamps.FindById<ContainerNode>("lamp_11");
			_lamp_10 = _lamps.FindById<SpriteNode>("lamp_10");
			_lamp_09 = _lamps.FindById<ContainerNode>("lamp_09");
			_lamp_08 = _lamps.FindById<ContainerNode>("lamp_08");
			_lamp_07 = _lamps.FindById<SpriteNode>("lamp_07");
			_lamp_06 = _lamps.FindById<ContainerNode>("lamp_06");
			_lamp_05 = _lamps.FindById<ContainerNode>("lamp_05");
			_lamp_04 = _lamps.FindById<SpriteNode>("lamp_04");
			_lamp_03 = _lamps.FindById<ContainerNode>("lamp_03");
			_lamp_01 = _lamps.FindById<ContainerNode>("lamp_01");
			_lamp_02 = _lamps.FindById<SpriteNode>("lamp_02");
			// Buttons are looked up inside the node that animates them: the first-state button in
			// the mail popup, the fade button in fadeStates, the plant button in plant.
			_firsteStateBt = _mail_popup.FindById<ButtonNode>("firsteStateBt");
			_fade = _fadeStates.FindById<ButtonNode>("fade");
			_btn = _plant.FindById<ButtonNode>("btn");
			_top_panel = _top_panel_anim.FindById<ContainerNode>("top_panel");
			// This particlesState is the one inside extraPickAnimation, separate from
			// _particlesState found under ScreenStates.
			_extraPickAnimationparticlesState = _extraPickAnimation.FindById<ControlNode>("particlesState");
			_cyrcle3 = _extraPickAnimation.FindById<ContainerNode>("cyrcle3");
			_bird = _tooltip_water.FindById<RenderStatesNode>("bird");
			_buyMoreBtn = _tooltip.FindById<ButtonNode>("buyMoreBtn");
			_goSpin = _tooltip.FindById<ButtonNode>("goSpin");
			// A chain of nested "background" ids: this finds the child background inside the
			// board's background. _animation is then looked up beneath it.
			_backgroundbackground = _background.FindById<ControlNode>("background");
			// The second chain starts from fadeStates, so _fadeStatesbackgroundbackground and
			// _backgroundanimation belong to the fade layer, not to the board background.
			_fadeStatesbackground = _fadeStates.FindById<BoundsLayoutElementNode>("background");
			_animation = _backgroundbackground.FindById<ControlNode>("animation");
			_fadeStatesbackgroundbackground = _fadeStatesbackground.FindById<ControlNode>("background");
			// topPanelHolder is two levels under top_panel_anim, so content placed in
			// TopPanelHolder moves with the hide_top_panel and show_top_panel animations.
			_topPanelHolder = _top_panel.FindById<ContainerNode>("topPanelHolder");
			_bird_body = _bird.FindById<ContainerNode>("bird_body");
			_backgroundanimation = _fadeStatesbackgroundbackground.FindById<ControlNode>("animation");
			// Deepest lookup, found under tooltip_water, then bird, then bird_body; it depends on
			// all three being resolved first.
			_wings_to_fly = _bird_body.FindById<ContainerNode>("wings_to_fly");
            base.InitializeComponents();
        }
	}
}
