/*
 * Binds the nodes of a memory board scene to fields and exposes them and their animations as a
 * screen with events. InitializeComponents walks the scene tree from the root control down,
 * resolving each node by id under its parent. OnInitialize relies on those fields already being
 * set: it gathers the 28 item and 28 holder containers into lists ordered by index and routes five
 * button clicks into public events. The higher-level methods translate screen requests such as the
 * inactive state, plant state or top panel shift into string events sent to the state machines of
 * individual nodes. A single flag keeps the top panel hide and show events from being sent twice
 * in a row.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Helpers;
using Slots.Common.Navigation;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    /// <summary>
    /// The scene resource named here has to contain every node id that InitializeComponents looks
    /// up, under the parent each lookup is made from.
    /// </summary>
    [SceneResource( "GrowingFortunes/MemoryBoardGameBoard/scene.object", SceneAspect.Common )]
    public class MemoryBoardGameScreen : PopupV3Layout<Monosyne.Unit>, IMemoryBoardGameScreen
    {
        /// <summary>
        /// True after hide_top_panel was last sent by ShiftTopPanelUp. It starts false, so a
        /// RestoreTopPanelPosition call before any shift sends nothing.
        /// </summary>
        private bool _topPanelShifted;
		/// <summary>
		/// Every protected node field below is assigned only in InitializeComponents and stays null
		/// until then.
		/// </summary>
		protected ControlNode _screenStates;
		protected BoundsLayoutElementNode _boardContent;
		protected ButtonNode _firsteStateBt;
		protected ContainerNode _background;
		protected ControlNode _soundAmount;
		protected ControlNode _soundBg;
		/// <summary>
		/// The item and fox fields are declared in the same interleaved order as their lookups (0,
		/// 3, 1, 2, 4, ...); ItemsList and HoldersList put them back in numeric order.
		/// </summary>
		protected ContainerNode _item0;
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
		protected ContainerNode _item7;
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
		protected ContainerNode _item14;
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
		protected ContainerNode _item21;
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
		/// <summary>
		/// Parent of the fade button and of a second node with id background, kept apart from
		/// _background.
		/// </summary>
		protected ControlNode _fadeStates;
		protected ControlNode _plant;
		/// <summary>
		/// Parent of the four coin animation controls below; its state machine is the one
		/// ShowCoinsFoxAnimAsync posts to.
		/// </summary>
		protected ControlNode _fox_coins;
		protected ControlNode _top_panel_anim;
		protected ControlNode _extraPickAnimation;
		protected ContainerNode _walkthroughHolder;
		protected ControlNode _tooltip_water;
		protected ControlNode _tooltip;
		protected ContainerNode _fadeStatesbackground;
		protected ButtonNode _fade;
		protected ButtonNode _btn;
		protected ControlNode _idle_repeat_loop;
		protected ControlNode _coins_anim_in;
		protected ControlNode _coins_anim;
		protected ControlNode _coins_anim_out;
		protected ContainerNode _top_panel;
		protected RenderStatesNode _water_can;
		protected ContainerNode _cyrcle3;
		protected ButtonNode _goSpin;
		protected ButtonNode _buyMoreBtn;
		protected ControlNode _extraPickAnimationparticlesState;
		protected RenderStatesNode _tooltipparticlesState;
		protected ContainerNode _topPanelHolder;

        /// <summary>
        /// Resolved under top_panel, which is a child of the top_panel_anim node that
        /// ShiftTopPanelUp and RestoreTopPanelPosition drive.
        /// </summary>
        public ContainerNode TopPanelHolder { get { return _topPanelHolder; } }
        /// <summary>
        /// Returns the background found directly under boardContent, not _fadeStatesbackground,
        /// which has the same id under fadeStates.
        /// </summary>
        public ContainerNode BgHolder { get { return _background; } }
        public ContainerNode WalkthroughHolder { get { return _walkthroughHolder; } }
		
		/// <summary>
		/// Index i holds the item i container, so ItemsList[10] is _item10. It is assigned once in
		/// OnInitialize and is null before that.
		/// </summary>
		public List<ContainerNode> ItemsList { get; private set; }
		/// <summary>
		/// Index i holds the fox i container. Both lists have 28 entries, so one board index
		/// addresses an item and its holder together.
		/// </summary>
		public List<ContainerNode> HoldersList { get; private set; }

        #region IMemoryBoardGameScreen implementation
        public event Action FadeClicked;
        /// <summary>
        /// Raised straight from the plant button click through ShowPlantAnim. No animation is
        /// awaited before it fires.
        /// </summary>
        public event Action PlantAnimEnd;
		/// <summary>
		/// Raised by the goSpin button, which sits inside the tooltip node.
		/// </summary>
		public event Action DisabledStateBtnClicked;
		public event Action FirstStateBtnClicked;
		public event Action BuyMoreBtnClicked;
        
        public MemoryBoardGameScreen(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Builds the index lists and wires click handlers. The fields it reads must already be
        /// set, or the lists hold nulls and the subscriptions fail.
        /// </summary>
        protected override void OnInitialize()
        {
            // Runs before the lists exist, so nothing reached from the base call can use ItemsList
            // or HoldersList yet.
            base.OnInitialize();
			
			// Listed in numeric order, unlike the field and lookup order. Adding a cell means
			// adding a field, a lookup and an entry here at its index.
			ItemsList = new List<ContainerNode>()
			{
				_item0, _item1, _item2, _item3, _item4, _item5, _item6, _item7, _item8, _item9, _item10, _item11,
				_item12, _item13, _item14, _item15, _item16, _item17, _item18, _item19, _item20, _item21,
				_item22, _item23, _item24, _item25, _item26, _item27
			};
			
			HoldersList = new List<ContainerNode>()
			{
				 _fox0, _fox1, _fox2, _fox3, _fox4, _fox5, _fox6, _fox7, _fox8, _fox9, _fox10, _fox11, _fox12,
				 _fox13, _fox14, _fox15, _fox16, _fox17, _fox18, _fox19, _fox20, _fox21, _fox22, _fox23, _fox24,
				 _fox25, _fox26, _fox27
			};

            // Each handler uses ?.Invoke, so a click with no subscriber does nothing rather than
            // throwing.
            _fade.Clicked += () => FadeClicked?.Invoke();
            _btn.Clicked += ShowPlantAnim;
			_buyMoreBtn.Clicked += () => BuyMoreBtnClicked?.Invoke();
			_firsteStateBt.Clicked += () => FirstStateBtnClicked?.Invoke();
			// The goSpin button raises DisabledStateBtnClicked. The event name does not follow the
			// button id.
			_goSpin.Clicked += () => DisabledStateBtnClicked?.Invoke();
        }

        /// <summary>
        /// True for every index below 7. For example, 6 gives true and 7 gives false. Negative
        /// values also give true, because only the upper bound is checked.
        /// </summary>
        public bool OverlapsTopArea(int index)
        {
            return index < 7;
        }

        /// <summary>
        /// Sends hide_top_panel only on the first call after a restore. Repeated calls return
        /// early, so the animation event is never queued twice.
        /// </summary>
        public void ShiftTopPanelUp()
        {
            if (_topPanelShifted)
            {
                return;
            }
            // The flag is set before the event is sent, so a re-entrant call made while the event
            // is handled returns early.
            _topPanelShifted = true;
            TopPanelAnim_HideTopPanel();
        }

        /// <summary>
        /// The mirror of ShiftTopPanelUp. It sends show_top_panel only when the panel was shifted,
        /// then clears the flag.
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
        /// Called by the plant button click and only forwards to PlantAnimEnd. The plant node gets
        /// no state event here.
        /// </summary>
        private void ShowPlantAnim()
        {
            PlantAnimEnd?.Invoke();
        }

        /// <summary>
        /// Sends show to both the tooltip and the fade overlay. HideScreenInactiveState sends hide
        /// to the same two nodes in the same order.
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
        /// True shows the plant and sends idle_repeat to fox_coins. False only hides the plant;
        /// fox_coins keeps whatever state it was last sent.
        /// </summary>
        public void SetPlantState(bool isPlant)
        {
            if (isPlant)
            {
                Plant_Show();
                FoxCoins_IdleRepeat();
            }
            else
            {
                Plant_Hide();
            }
        }

        /// <summary>
        /// Posts coins_toss to fox_coins and returns the resulting task. The same token goes both
        /// to the post and to WithCancellation. FoxCoins_CoinsToss sends the same event without a
        /// task to await.
        /// </summary>
        public Task ShowCoinsFoxAnimAsync(CancellationToken token)
        {
            return _fox_coins.PostStateMachineEventAsync("coins_toss", token).WithCancellation(token);
        }
        /// <summary>
        /// Posts start to the extraPickAnimation machine with the token applied the same way.
        /// ExtraPickAnimation_Start sends the same event without returning a task.
        /// </summary>
        public Task ShowExtraPickAnimAsync(CancellationToken token)
        {
            return _extraPickAnimation.PostStateMachineEventAsync("start", token).WithCancellation(token);
        }
		
		public void ShowActiveBoardState()
		{
			ScreenStates_ActiveState();
		}
		
		/// <summary>
		/// Only sends show to the tooltip; _screenStates gets no event here.
		/// </summary>
		public void ShowDisabledBoardState()
		{
			Tooltip_Show();
		}
		
		/// <summary>
		/// Sends firsteState to the screen states machine, the same event ScreenStates_FirsteState
		/// sends.
		/// </summary>
		public void ShowFirstBoardState()
		{
			ScreenStates_FirsteState();
		}

		/// <summary>
		/// Sends anim to tooltip_water; ShowTooltipWaterDefaultState sends default to the same
		/// node.
		/// </summary>
		public void ShowTooltipWaterAnimState()
		{
			TooltipWater_Anim();
		}

		public void ShowTooltipWaterDefaultState()
		{
			TooltipWater_Default();
		}
		
		/// <summary>
		/// Returns an already completed task without touching any node or reading the token, so
		/// awaiting callers continue at once.
		/// </summary>
		public Task ShowWelcomeAnimation(CancellationToken token)
		{
			return Task.CompletedTask;
		}

        /// <summary>
        /// Returns true for every call, whatever state the board is in.
        /// </summary>
        public override bool OnNavigateBack()
        {
            return true;
        }
        #endregion
        /// <summary>
        /// The constants hold the same strings as the goto methods below, but those methods use
        /// their own literals. Changing a constant here does not change any event that is sent.
        /// </summary>
        public static class States
        {
            public const string ActiveState = "activeState";
            public const string FirsteState = "firsteState";
            public const string DisableState = "disableState";
            public const string Default = "default";
            public const string PlaySound = "playSound";
            public const string SoundOff = "soundOff";
            public const string Episode1 = "episode1";
            public const string Episode2 = "episode2";
            public const string Hide = "hide";
            public const string Show = "show";
            public const string ShowFade = "showFade";
            public const string Up = "up";
            public const string Hower = "hower";
            public const string Dis = "dis";
            public const string IdleRepeat = "idle_repeat";
            public const string IdleIn = "idle_in";
            public const string CoinsToss = "coins_toss";
            public const string IdleOut = "idle_out";
            public const string ActionLoop = "action_loop";
            public const string ActionOut = "action_out";
            public const string ActionIn = "action_in";
            public const string Idle = "idle";
            public const string Run = "run";
            public const string ActionInRepeat = "action_in_repeat";
            public const string ActionLoopRepeat = "action_loop_repeat";
            public const string ActionOutRepeat = "action_out_repeat";
            public const string CoinsTossRepeat = "coins_toss_repeat";
            public const string RunRepeat = "run_repeat";
            public const string StaticTopPanel = "static_top_panel";
            public const string HideTopPanel = "hide_top_panel";
            public const string ShowTopPanel = "show_top_panel";
            public const string Start = "start";
            public const string Anim = "anim";
        }

        #region SceneObject goto widgets API
        /// <summary>
        /// Each method sends one event to one node's state machine through SendEvent and returns
        /// nothing to await, unlike the PostStateMachineEventAsync calls above.
        /// </summary>
        public void ScreenStates_ActiveState() {
			_screenStates.StateMachine.SendEvent("activeState");
		}
		public void ScreenStates_FirsteState() {
			_screenStates.StateMachine.SendEvent("firsteState");
		}
		public void ScreenStates_DisableState() {
			_screenStates.StateMachine.SendEvent("disableState");
		}
		public void SoundAmount_Default() {
			_soundAmount.StateMachine.SendEvent("default");
		}
		public void SoundAmount_PlaySound() {
			_soundAmount.StateMachine.SendEvent("playSound");
		}
		public void SoundBg_SoundOff() {
			_soundBg.StateMachine.SendEvent("soundOff");
		}
		public void SoundBg_Episode1() {
			_soundBg.StateMachine.SendEvent("episode1");
		}
		public void SoundBg_Episode2() {
			_soundBg.StateMachine.SendEvent("episode2");
		}
		public void FadeStates_Hide() {
			_fadeStates.StateMachine.SendEvent("hide");
		}
		public void FadeStates_Show() {
			_fadeStates.StateMachine.SendEvent("show");
		}
		public void FadeStates_ShowFade() {
			_fadeStates.StateMachine.SendEvent("showFade");
		}
		/// <summary>
		/// The fade node is a ButtonNode, so up and hower are sent to a button's state machine,
		/// like the Btn, GoSpin, BuyMoreBtn and FirsteStateBt methods.
		/// </summary>
		public void Fade_Up() {
			_fade.StateMachine.SendEvent("up");
		}
		public void Fade_Hower() {
			_fade.StateMachine.SendEvent("hower");
		}
		public void Plant_Default() {
			_plant.StateMachine.SendEvent("default");
		}
		public void Plant_Show() {
			_plant.StateMachine.SendEvent("show");
		}
		public void Plant_Hide() {
			_plant.StateMachine.SendEvent("hide");
		}
		public void Btn_Up() {
			_btn.StateMachine.SendEvent("up");
		}
		public void Btn_Dis() {
			_btn.StateMachine.SendEvent("dis");
		}
		public void FoxCoins_Hide() {
			_fox_coins.StateMachine.SendEvent("hide");
		}
		/// <summary>
		/// SetPlantState(true) calls this after Plant_Show.
		/// </summary>
		public void FoxCoins_IdleRepeat() {
			_fox_coins.StateMachine.SendEvent("idle_repeat");
		}
		public void FoxCoins_IdleIn() {
			_fox_coins.StateMachine.SendEvent("idle_in");
		}
		public void FoxCoins_CoinsToss() {
			_fox_coins.StateMachine.SendEvent("coins_toss");
		}
		public void FoxCoins_IdleOut() {
			_fox_coins.StateMachine.SendEvent("idle_out");
		}
		/// <summary>
		/// _idle_repeat_loop, _coins_anim_in, _coins_anim and _coins_anim_out all get the same
		/// thirteen event names, each from its own block of methods.
		/// </summary>
		public void IdleRepeatLoop_Default() {
			_idle_repeat_loop.StateMachine.SendEvent("default");
		}
		public void IdleRepeatLoop_ActionLoop() {
			_idle_repeat_loop.StateMachine.SendEvent("action_loop");
		}
		public void IdleRepeatLoop_ActionOut() {
			_idle_repeat_loop.StateMachine.SendEvent("action_out");
		}
		public void IdleRepeatLoop_CoinsToss() {
			_idle_repeat_loop.StateMachine.SendEvent("coins_toss");
		}
		public void IdleRepeatLoop_ActionIn() {
			_idle_repeat_loop.StateMachine.SendEvent("action_in");
		}
		public void IdleRepeatLoop_Idle() {
			_idle_repeat_loop.StateMachine.SendEvent("idle");
		}
		public void IdleRepeatLoop_Run() {
			_idle_repeat_loop.StateMachine.SendEvent("run");
		}
		public void IdleRepeatLoop_ActionInRepeat() {
			_idle_repeat_loop.StateMachine.SendEvent("action_in_repeat");
		}
		public void IdleRepeatLoop_ActionLoopRepeat() {
			_idle_repeat_loop.StateMachine.SendEvent("action_loop_repeat");
		}
		public void IdleRepeatLoop_ActionOutRepeat() {
			_idle_repeat_loop.StateMachine.SendEvent("action_out_repeat");
		}
		public void IdleRepeatLoop_CoinsTossRepeat() {
			_idle_repeat_loop.StateMachine.SendEvent("coins_toss_repeat");
		}
		public void IdleRepeatLoop_IdleRepeat() {
			_idle_repeat_loop.StateMachine.SendEvent("idle_repeat");
		}
		public void IdleRepeatLoop_RunRepeat() {
			_idle_repeat_loop.StateMachine.SendEvent("run_repeat");
		}
		public void CoinsAnimIn_Default() {
			_coins_anim_in.StateMachine.SendEvent("default");
		}
		public void CoinsAnimIn_ActionLoop() {
			_coins_anim_in.StateMachine.SendEvent("action_loop");
		}
		public void CoinsAnimIn_ActionOut() {
			_coins_anim_in.StateMachine.SendEvent("action_out");
		}
		public void CoinsAnimIn_CoinsToss() {
			_coins_anim_in.StateMachine.SendEvent("coins_toss");
		}
		public void CoinsAnimIn_ActionIn() {
			_coins_anim_in.StateMachine.SendEvent("action_in");
		}
		public void CoinsAnimIn_Idle() {
			_coins_anim_in.StateMachine.SendEvent("idle");
		}
		public void CoinsAnimIn_Run() {
			_coins_anim_in.StateMachine.SendEvent("run");
		}
		public void CoinsAnimIn_ActionInRepeat() {
			_coins_anim_in.StateMachine.SendEvent("action_in_repeat");
		}
		public void CoinsAnimIn_ActionLoopRepeat() {
			_coins_anim_in.StateMachine.SendEvent("action_loop_repeat");
		}
		public void CoinsAnimIn_ActionOutRepeat() {
			_coins_anim_in.StateMachine.SendEvent("action_out_repeat");
		}
		public void CoinsAnimIn_CoinsTossRepeat() {
			_coins_anim_in.StateMachine.SendEvent("coins_toss_repeat");
		}
		public void CoinsAnimIn_IdleRepeat() {
			_coins_anim_in.StateMachine.SendEvent("idle_repeat");
		}
		public void CoinsAnimIn_RunRepeat() {
			_coins_anim_in.StateMachine.SendEvent("run_repeat");
		}
		public void CoinsAnim_Default() {
			_coins_anim.StateMachine.SendEvent("default");
		}
		public void CoinsAnim_ActionLoop() {
			_coins_anim.StateMachine.SendEvent("action_loop");
		}
		public void CoinsAnim_ActionOut() {
			_coins_anim.StateMachine.SendEvent("action_out");
		}
		public void CoinsAnim_CoinsToss() {
			_coins_anim.StateMachine.SendEvent("coins_toss");
		}
		public void CoinsAnim_ActionIn() {
			_coins_anim.StateMachine.SendEvent("action_in");
		}
		public void CoinsAnim_Idle() {
			_coins_anim.StateMachine.SendEvent("idle");
		}
		public void CoinsAnim_Run() {
			_coins_anim.StateMachine.SendEvent("run");
		}
		public void CoinsAnim_ActionInRepeat() {
			_coins_anim.StateMachine.SendEvent("action_in_repeat");
		}
		public void CoinsAnim_ActionLoopRepeat() {
			_coins_anim.StateMachine.SendEvent("action_loop_repeat");
		}
		public void CoinsAnim_ActionOutRepeat() {
			_coins_anim.StateMachine.SendEvent("action_out_repeat");
		}
		public void CoinsAnim_CoinsTossRepeat() {
			_coins_anim.StateMachine.SendEvent("coins_toss_repeat");
		}
		public void CoinsAnim_IdleRepeat() {
			_coins_anim.StateMachine.SendEvent("idle_repeat");
		}
		public void CoinsAnim_RunRepeat() {
			_coins_anim.StateMachine.SendEvent("run_repeat");
		}
		public void CoinsAnimOut_Default() {
			_coins_anim_out.StateMachine.SendEvent("default");
		}
		public void CoinsAnimOut_ActionLoop() {
			_coins_anim_out.StateMachine.SendEvent("action_loop");
		}
		public void CoinsAnimOut_ActionOut() {
			_coins_anim_out.StateMachine.SendEvent("action_out");
		}
		public void CoinsAnimOut_CoinsToss() {
			_coins_anim_out.StateMachine.SendEvent("coins_toss");
		}
		public void CoinsAnimOut_ActionIn() {
			_coins_anim_out.StateMachine.SendEvent("action_in");
		}
		public void CoinsAnimOut_Idle() {
			_coins_anim_out.StateMachine.SendEvent("idle");
		}
		public void CoinsAnimOut_Run() {
			_coins_anim_out.StateMachine.SendEvent("run");
		}
		public void CoinsAnimOut_ActionInRepeat() {
			_coins_anim_out.StateMachine.SendEvent("action_in_repeat");
		}
		public void CoinsAnimOut_ActionLoopRepeat() {
			_coins_anim_out.StateMachine.SendEvent("action_loop_repeat");
		}
		public void CoinsAnimOut_ActionOutRepeat() {
			_coins_anim_out.StateMachine.SendEvent("action_out_repeat");
		}
		public void CoinsAnimOut_CoinsTossRepeat() {
			_coins_anim_out.StateMachine.SendEvent("coins_toss_repeat");
		}
		public void CoinsAnimOut_IdleRepeat() {
			_coins_anim_out.StateMachine.SendEvent("idle_repeat");
		}
		public void CoinsAnimOut_RunRepeat() {
			_coins_anim_out.StateMachine.SendEvent("run_repeat");
		}
		/// <summary>
		/// ShiftTopPanelUp and RestoreTopPanelPosition call the hide and show methods below.
		/// Calling them directly leaves _topPanelShifted unchanged, so the guarded methods may then
		/// skip or repeat an event.
		/// </summary>
		public void TopPanelAnim_StaticTopPanel() {
			_top_panel_anim.StateMachine.SendEvent("static_top_panel");
		}
		public void TopPanelAnim_HideTopPanel() {
			_top_panel_anim.StateMachine.SendEvent("hide_top_panel");
		}
		public void TopPanelAnim_ShowTopPanel() {
			_top_panel_anim.StateMachine.SendEvent("show_top_panel");
		}
		public void ExtraPickAnimation_Hide() {
			_extraPickAnimation.StateMachine.SendEvent("hide");
		}
		public void ExtraPickAnimation_Start() {
			_extraPickAnimation.StateMachine.SendEvent("start");
		}
		public void TooltipWater_Default() {
			_tooltip_water.StateMachine.SendEvent("default");
		}
		public void TooltipWater_Anim() {
			_tooltip_water.StateMachine.SendEvent("anim");
		}
		/// <summary>
		/// HideScreenInactiveState calls this before FadeStates_Hide.
		/// </summary>
		public void Tooltip_Hide() {
			_tooltip.StateMachine.SendEvent("hide");
		}
		/// <summary>
		/// Used by SetScreenInactiveState and ShowDisabledBoardState alike.
		/// </summary>
		public void Tooltip_Show() {
			_tooltip.StateMachine.SendEvent("show");
		}
		public void GoSpin_Up() {
			_goSpin.StateMachine.SendEvent("up");
		}
		public void GoSpin_Dis() {
			_goSpin.StateMachine.SendEvent("dis");
		}
		public void BuyMoreBtn_Up() {
			_buyMoreBtn.StateMachine.SendEvent("up");
		}
		public void BuyMoreBtn_Dis() {
			_buyMoreBtn.StateMachine.SendEvent("dis");
		}
		public void FirsteStateBt_Up() {
			_firsteStateBt.StateMachine.SendEvent("up");
		}
		public void FirsteStateBt_Dis() {
			_firsteStateBt.StateMachine.SendEvent("dis");
		}
		/// <summary>
		/// Resolves every node field by id, each under its parent field. The parent must be
		/// assigned before it is searched, so the order of these lines matters.
		/// </summary>
		protected override void InitializeComponents() {
			// The only lookup made from _sceneObject; every later lookup searches a node found
			// earlier.
			_screenStates = _sceneObject.FindById<ControlNode>("ScreenStates");
			// boardContent is searched under ScreenStates, and most nodes below it are searched
			// under boardContent.
			_boardContent = _screenStates.FindById<BoundsLayoutElementNode>("boardContent");
			_firsteStateBt = _screenStates.FindById<ButtonNode>("firsteStateBt");
			_background = _boardContent.FindById<ContainerNode>("background");
			_soundAmount = _boardContent.FindById<ControlNode>("soundAmount");
			_soundBg = _boardContent.FindById<ControlNode>("soundBg");
			_item0 = _boardContent.FindById<ContainerNode>("item0");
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
			_item7 = _boardContent.FindById<ContainerNode>("item7");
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
			_item14 = _boardContent.FindById<ContainerNode>("item14");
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
			_item21 = _boardContent.FindById<ContainerNode>("item21");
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
			_fadeStates = _boardContent.FindById<ControlNode>("fadeStates");
			_plant = _boardContent.FindById<ControlNode>("plant");
			_fox_coins = _boardContent.FindById<ControlNode>("fox_coins");
			_top_panel_anim = _boardContent.FindById<ControlNode>("top_panel_anim");
			_extraPickAnimation = _boardContent.FindById<ControlNode>("extraPickAnimation");
			_walkthroughHolder = _boardContent.FindById<ContainerNode>("walkthroughHolder");
			_tooltip_water = _boardContent.FindById<ControlNode>("tooltip_water");
			_tooltip = _boardContent.FindById<ControlNode>("tooltip");
			// Uses the same id as the lookup that sets _background, but searches under fadeStates,
			// so it yields a different node.
			_fadeStatesbackground = _fadeStates.FindById<ContainerNode>("background");
			_fade = _fadeStates.FindById<ButtonNode>("fade");
			// The plant button whose click reaches PlantAnimEnd through ShowPlantAnim.
			_btn = _plant.FindById<ButtonNode>("btn");
			_idle_repeat_loop = _fox_coins.FindById<ControlNode>("idle_repeat_loop");
			_coins_anim_in = _fox_coins.FindById<ControlNode>("coins_anim_in");
			_coins_anim = _fox_coins.FindById<ControlNode>("coins_anim");
			_coins_anim_out = _fox_coins.FindById<ControlNode>("coins_anim_out");
			// Must come after _top_panel_anim is set, and before the topPanelHolder lookup that
			// searches under it.
			_top_panel = _top_panel_anim.FindById<ContainerNode>("top_panel");
			_water_can = _extraPickAnimation.FindById<RenderStatesNode>("water_can");
			_cyrcle3 = _tooltip.FindById<ContainerNode>("cyrcle3");
			_goSpin = _tooltip.FindById<ButtonNode>("goSpin");
			_buyMoreBtn = _tooltip.FindById<ButtonNode>("buyMoreBtn");
			// The id particlesState is looked up under two parents: a ControlNode here and a
			// RenderStatesNode under the tooltip next.
			_extraPickAnimationparticlesState = _extraPickAnimation.FindById<ControlNode>("particlesState");
			_tooltipparticlesState = _tooltip.FindById<RenderStatesNode>("particlesState");
			_topPanelHolder = _top_panel.FindById<ContainerNode>("topPanelHolder");
			// Called only after every field is assigned, so any use of the fields reached from the
			// base call finds them set.
			base.InitializeComponents();
		}
		#endregion
	}
}
