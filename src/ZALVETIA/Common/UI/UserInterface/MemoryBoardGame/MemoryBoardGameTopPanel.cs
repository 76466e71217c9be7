/*
 * Wraps the loaded top-panel scene of the memory board game: InitializeComponents looks up every
 * node by id, and OnInitialize turns three button clicks into public events. Callers then drive
 * the panel through setters that write label text and through small methods that each send one
 * event name from States to a node's state machine. SetPicksAmount does both: it writes a capped
 * count and picks which extra-pick view state is shown. The properties hand the logo container and
 * three layout groups to outside code. The OnInitialize handlers dereference fields set in
 * InitializeComponents, so those lookups must have run first.
 */
using System;
using Monosyne.Scene.Common;
using Monosyne.Scene.V3.Core;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    [SceneResource("GrowingFortunes/MemoryBoardGameBoard/topPanel.object")]
    public class MemoryBoardGameTopPanel : UiControl, IMemoryBoardGameTopPanel
    {
        #region [Nodes]

        /// <summary>
        /// Close button; its click is raised as BackButtonClicked.
        /// </summary>
        protected ButtonNode _closeBtn;

        /// <summary>
        /// Its click raises InfoButtonClicked; no map-named event exists.
        /// </summary>
        protected ButtonNode _mapButton;

        /// <summary>
        /// Used only as the search root for CentralBoardStates during lookup.
        /// </summary>
        protected ControlNode _centralBoard;

        protected ControlNode _extraPickAnimation;

        protected ControlNode _board_lightning;

        protected ControlNode _logoContainer;

        protected ControlNode _boardRight;

        protected ControlNode _milestone;

        protected ControlNode _roundBadge;

        protected ControlNode _starBadge;

        protected ControlNode _centralBoardStates;

        protected ControlNode _particlesState;

        protected RenderStatesNode _water_can;

        protected ButtonNode _extraPicksPPbtn;

        protected ControlNode _extraPickView;

        protected LinearLayoutGroupNode _milestoneHolder;

        protected BitmapTextNode _roundTxt;

        protected BitmapTextNode _starText;

        protected RenderStatesNode _gameRewardHolder;

        protected RenderStatesNode _boardRewardHolder;

        /// <summary>
        /// Label that shows the capped pick count written by SetPicksAmount.
        /// </summary>
        protected BitmapTextNode _extraPickRevard;

        protected ContainerNode _gameScaleReward;

        protected BitmapTextNode _totalTxt;

        protected ContainerNode _boardScaleReward;

        protected LinearLayoutGroupNode _gameScaleRewardprizeLine;

        protected LinearLayoutGroupNode _boardScaleRewardprizeLine;

        public ControlNode LogoContainer => _logoContainer;

        /// <summary>
        /// These getters return whatever InitializeComponents stored in the matching fields.
        /// </summary>
        public Monosyne.Scene.V3.Layout.LinearLayoutGroupNode MileStoneHolder => _milestoneHolder;

        /// <summary>
        /// BoardPrizeHolder and GamePrizeHolder both come from nodes with the id prizeLine; they
        /// differ only in the parent container that was searched.
        /// </summary>
        public Monosyne.Scene.V3.Layout.LinearLayoutGroupNode BoardPrizeHolder => _boardScaleRewardprizeLine;

        public Monosyne.Scene.V3.Layout.LinearLayoutGroupNode GamePrizeHolder => _gameScaleRewardprizeLine;

        #endregion [Nodes]

        #region [Actions]

        /// <summary>
        /// Raised when the close button is clicked.
        /// </summary>
        public event Action BackButtonClicked;

        /// <summary>
        /// Raised when the map button is clicked.
        /// </summary>
        public event Action InfoButtonClicked;

        /// <summary>
        /// Raised when the extra-picks button is clicked.
        /// </summary>
        public event Action OpenExtraPicksPPClicked;

        #endregion [Actions]

        public MemoryBoardGameTopPanel(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        #region [UiControl overriden methods]

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Each lambda reads its event when the click happens, so handlers added after
            // initialization still run; with no subscribers the null-conditional call does
            // nothing.
            _mapButton.Clicked += () => InfoButtonClicked?.Invoke();

            _closeBtn.Clicked += () => BackButtonClicked?.Invoke();

            _extraPicksPPbtn.Clicked += () => OpenExtraPicksPPClicked?.Invoke();
        }

        #endregion [UiControl overriden methods]

        /// <summary>
        /// Writes the formatted count first, then chooses the view state: zero or negative shows
        /// the get-more state, any positive count shows the count text. For example, 0 shows "0"
        /// with GetMore, and 5 shows "5" with ExtraPickText.
        /// </summary>
        public void SetPicksAmount(int amount)
        {
            _extraPickRevard.TextLineRenderer.Text = FormatExtraPickText(amount);

            if (amount <= 0)
            {
                ExtraPickView_GetMore();
            }
            else
            {
                ExtraPickView_ExtraPickText();
            }
        }

        /// <summary>
        /// Caps the displayed text at three digits. For example, 999 gives "999", while 1000 or
        /// more gives "999+". Negative values pass through unchanged, so -2 gives "-2".
        /// </summary>
        private static string FormatExtraPickText(int amount)
        {
            return amount < 1000 ? amount.ToString() : "999+";
        }


        /// <summary>
        /// Writes the string exactly as given; no formatting or capping is applied here, unlike the
        /// pick count.
        /// </summary>
        public void SetRoundTxt(string round)
        {
            _roundTxt.TextLineRenderer.Text = round;
        }

        public void SetPromotionTxt(string promotion)
        {
            _starText.TextLineRenderer.Text = promotion;
        }

        #region [SceneObject nodes API]

        /// <summary>
        /// Each method below sends one event name from States to a single node's state machine and
        /// returns nothing.
        /// </summary>
        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        public void MapButton_Up()
        {
            _mapButton.StateMachine.SendEvent(States.Up);
        }

        public void CentralBoardStates_Anim2()
        {
            _centralBoardStates.StateMachine.SendEvent(States.Anim2);
        }

        public void CentralBoardStates_Static()
        {
            _centralBoardStates.StateMachine.SendEvent(States.Static);
        }

        public void ExtraPickAnimation_Hide()
        {
            _extraPickAnimation.StateMachine.SendEvent(States.Hide);
        }

        public void ExtraPickAnimation_Start()
        {
            _extraPickAnimation.StateMachine.SendEvent(States.Start);
        }

        public void BoardLightning_Default()
        {
            _board_lightning.StateMachine.SendEvent(States.Default);
        }

        public void BoardLightning_On()
        {
            _board_lightning.StateMachine.SendEvent(States.On);
        }

        public void ExtraPicksPPbtn_Up()
        {
            _extraPicksPPbtn.StateMachine.SendEvent(States.Up);
        }

        public void ExtraPickView_ExtraPickText()
        {
            _extraPickView.StateMachine.SendEvent(States.ExtraPickText);
        }

        public void ExtraPickView_GetMore()
        {
            _extraPickView.StateMachine.SendEvent(States.GetMore);
        }

        public void RoundBadge_Default()
        {
            _roundBadge.StateMachine.SendEvent(States.Default);
        }

        public void RoundBadge_Visible()
        {
            _roundBadge.StateMachine.SendEvent(States.Visible);
        }

        public void StarBadge_Default()
        {
            _starBadge.StateMachine.SendEvent(States.Default);
        }

        public void StarBadge_Visible()
        {
            _starBadge.StateMachine.SendEvent(States.Visible);
        }

        /// <summary>
        /// Event names sent to the node state machines. Default and Visible are shared by more than
        /// one node, so one name can drive different nodes.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
            public const string Anim2 = "anim2";
            public const string Static = "static";
            public const string Hide = "hide";
            public const string Start = "start";
            public const string Default = "default";
            public const string On = "on";
            public const string ExtraPickText = "extra_pick_text";
            public const string GetMore = "getMore";
            public const string Visible = "visible";
        }

        /// <summary>
        /// Nodes are found top-down. The first block searches the scene root, and each later lookup
        /// searches inside a node found earlier. A line moved above its parent's lookup would
        /// search a null field.
        /// </summary>
        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _mapButton = _sceneObject.FindById<ButtonNode>("mapButton");
            _centralBoard = _sceneObject.FindById<ControlNode>("CentralBoard");
            _extraPickAnimation = _sceneObject.FindById<ControlNode>("extraPickAnimation");
            _board_lightning = _sceneObject.FindById<ControlNode>("board_lightning");
            _logoContainer = _sceneObject.FindById<ControlNode>("logoContainer");
            _boardRight = _sceneObject.FindById<ControlNode>("boardRight");
            _milestone = _sceneObject.FindById<ControlNode>("milestone");
            _roundBadge = _sceneObject.FindById<ControlNode>("roundBadge");
            _starBadge = _sceneObject.FindById<ControlNode>("starBadge");
            _centralBoardStates = _centralBoard.FindById<ControlNode>("CentralBoardStates");
            _particlesState = _extraPickAnimation.FindById<ControlNode>("particlesState");
            _water_can = _extraPickAnimation.FindById<RenderStatesNode>("water_can");
            _extraPicksPPbtn = _boardRight.FindById<ButtonNode>("extraPicksPPbtn");
            _extraPickView = _boardRight.FindById<ControlNode>("extraPickView");
            _milestoneHolder = _milestone.FindById<LinearLayoutGroupNode>("milestoneHolder");
            _roundTxt = _roundBadge.FindById<BitmapTextNode>("roundTxt");
            _starText = _starBadge.FindById<BitmapTextNode>("starText");
            _gameRewardHolder = _centralBoardStates.FindById<RenderStatesNode>("gameRewardHolder");
            _boardRewardHolder = _centralBoardStates.FindById<RenderStatesNode>("boardRewardHolder");
            _extraPickRevard = _extraPickView.FindById<BitmapTextNode>("ExtraPickRevard");
            _gameScaleReward = _gameRewardHolder.FindById<ContainerNode>("gameScaleReward");
            _totalTxt = _gameRewardHolder.FindById<BitmapTextNode>("TotalTxt");
            _boardScaleReward = _boardRewardHolder.FindById<ContainerNode>("boardScaleReward");
            // The same id, prizeLine, searched under two different containers yields two distinct
            // layout groups.
            _gameScaleRewardprizeLine = _gameScaleReward.FindById<LinearLayoutGroupNode>("prizeLine");
            _boardScaleRewardprizeLine = _boardScaleReward.FindById<LinearLayoutGroupNode>("prizeLine");
            // The base implementation runs only after every field has been assigned.
            base.InitializeComponents();
        }


        #endregion [SceneObject nodes API]
    }
}
