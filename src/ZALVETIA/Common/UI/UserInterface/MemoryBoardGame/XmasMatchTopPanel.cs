/*
 * Runs the top panel of a memory board game. It resolves a fixed tree of nodes from the panel
 * scene, turns clicks on three buttons into public events, writes the round, promotion and
 * extra-pick texts, and switches node state machines through one-line methods. Every field stays
 * null until InitializeComponents has run, so it must come before OnInitialize and any other
 * member. The milestone and prize-line layout holders are handed out through properties, and the
 * panel itself places nothing in them.
 */
using System;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using static Monosyne.Fsm.BaseStateExtension;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    [SceneResource(@"XmasMatch/MemoryBoardGameBoard/topPanel.object", SceneAspect.Portrait)]
    public class XmasMatchTopPanel : UiControl, IMemoryBoardGameTopPanel
    {
        protected ButtonNode _closeBtn;
        protected ButtonNode _mapButton;
        protected ControlNode _centralBoard;
        protected ControlNode _extraPickAnimation;
        protected ControlNode _board_lightning;
        protected ControlNode _logoContainer;
        protected ControlNode _roundBadge;
        protected ControlNode _boardRight;
        protected ControlNode _milestone;
        protected ControlNode _starBadge;
        protected ControlNode _centralBoardStates;
        protected ControlNode _particlesState;
        protected ContainerNode _cyrcle3;
        protected BitmapTextNode _roundTxt;
        protected ButtonNode _extraPicksPPbtn;
        protected ControlNode _extraPickView;
        protected LinearLayoutGroupNode _milestoneHolder;
        protected BitmapTextNode _starText;
        protected RenderStatesNode _gameRewardHolder;
        protected RenderStatesNode _boardRewardHolder;
        protected BitmapTextNode _extraPickRevard;
        protected ContainerNode _gameRewardHoldergameScaleReward;
        protected ContainerNode _boardRewardHoldergameScaleReward;
        protected BitmapTextNode _gameRewardHolderTotalTxt;
        protected BitmapTextNode _boardRewardHolderTotalTxt;
        protected LinearLayoutGroupNode _gameRewardHoldergameScaleRewardprizeLine;
        protected LinearLayoutGroupNode _boardRewardHoldergameScaleRewardprizeLine;

        public XmasMatchTopPanel(AbstractNode rootNode)
            : base(rootNode)
        { }

        /// <summary>
        /// These return nodes found in InitializeComponents and are null before it runs.
        /// BoardPrizeHolder and GamePrizeHolder are different nodes that share the scene id
        /// prizeLine.
        /// </summary>
        public ControlNode LogoContainer => _logoContainer;
        public LinearLayoutGroupNode MileStoneHolder => _milestoneHolder;
        public LinearLayoutGroupNode BoardPrizeHolder => _boardRewardHoldergameScaleRewardprizeLine;
        public LinearLayoutGroupNode GamePrizeHolder => _gameRewardHoldergameScaleRewardprizeLine;
        /// <summary>
        /// These events fire only from the button subscriptions in OnInitialize, with a null check,
        /// so a click with no listener does nothing.
        /// </summary>
        public event Action BackButtonClicked;
        public event Action InfoButtonClicked;
        public event Action OpenExtraPicksPPClicked;


        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Each lambda reads the event at click time, so handlers attached after initialization
            // are still called.
            _mapButton.Clicked += () => { InfoButtonClicked?.Invoke(); };
            _closeBtn.Clicked += () => { BackButtonClicked?.Invoke(); };
            _extraPicksPPbtn.Clicked += () => { OpenExtraPicksPPClicked?.Invoke(); };
        }


        /// <summary>
        /// Shows the extra-pick count for a positive amount, or the get-more state for zero or a
        /// negative amount.
        /// </summary>
        public void SetPicksAmount(int amount)
        {
            // For 0 or below only the view state changes, and the text node keeps whatever was
            // last written to it.
            if (amount <= 0)
            {
                ExtraPickView_GetMore();
                return;
            }
            
            // The state is switched before the text is set. For example, 42 gives state
            // extra_pick_text and text "42".
            ExtraPickView_ExtraPickText();
            _extraPickRevard.TextLineRenderer.Text = FormatExtraPickText(amount);
        }

        static string FormatExtraPickText(int amount)
        {
            // Caps the display at three digits: 999 shows "999", while 1000 or 12000 shows "999+".
            return amount >= 1000 ? "999+" : amount.ToString();
        }

        public void SetRoundTxt(string round)
        {
            _roundTxt.TextLineRenderer.Text = round;
        }

        public void SetPromotionTxt(string promotion)
        {
            _starText.TextLineRenderer.Text = promotion;
        }

        /// <summary>
        /// Each method sends one fixed state name to one node's state machine, with no checks and
        /// no state kept in the panel.
        /// </summary>
        public void CloseBtn_Up() { SendEvent(_closeBtn.StateMachine, States.Up); }
        public void MapButton_Up() { SendEvent(_mapButton.StateMachine, States.Up); }
        public void CentralBoardStates_Anim2() { SendEvent(_centralBoardStates.StateMachine, States.Anim2); }
        public void CentralBoardStates_Static() { SendEvent(_centralBoardStates.StateMachine, States.Static); }
        public void ExtraPickAnimation_Hide() { SendEvent(_extraPickAnimation.StateMachine, States.Hide); }
        public void ExtraPickAnimation_Start() { SendEvent(_extraPickAnimation.StateMachine, States.Start); }
        public void BoardLightning_Default() { SendEvent(_board_lightning.StateMachine, States.Default); }
        public void BoardLightning_On() { SendEvent(_board_lightning.StateMachine, States.On); }
        public void RoundBadge_Default() { SendEvent(_roundBadge.StateMachine, States.Default); }
        public void RoundBadge_Visible() { SendEvent(_roundBadge.StateMachine, States.Visible); }
        public void ExtraPicksPPbtn_Up() { SendEvent(_extraPicksPPbtn.StateMachine, States.Up); }
        public void ExtraPickView_ExtraPickText() { SendEvent(_extraPickView.StateMachine, States.ExtraPickText); }
        public void ExtraPickView_GetMore() { SendEvent(_extraPickView.StateMachine, States.GetMore); }
        public void StarBadge_Default() { SendEvent(_starBadge.StateMachine, States.Default); }
        public void StarBadge_Visible() { SendEvent(_starBadge.StateMachine, States.Visible); }

        protected override void InitializeComponents()
        {
            // Top-level nodes are looked up from the scene root, and later lookups search inside
            // them. A parent must therefore be assigned before any child that uses it as a search
            // root.
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _mapButton = _sceneObject.FindById<ButtonNode>("mapButton");
            _centralBoard = _sceneObject.FindById<ControlNode>("CentralBoard");
            _extraPickAnimation = _sceneObject.FindById<ControlNode>("extraPickAnimation");
            _board_lightning = _sceneObject.FindById<ControlNode>("board_lightning");
            _logoContainer = _sceneObject.FindById<ControlNode>("logoContainer");
            _roundBadge = _sceneObject.FindById<ControlNode>("roundBadge");
            _boardRight = _sceneObject.FindById<ControlNode>("boardRight");
            _milestone = _sceneObject.FindById<ControlNode>("milestone");
            _starBadge = _sceneObject.FindById<ControlNode>("starBadge");
            _centralBoardStates = _centralBoard.FindById<ControlNode>("CentralBoardStates");
            _particlesState = _extraPickAnimation.FindById<ControlNode>("particlesState");
            _cyrcle3 = _extraPickAnimation.FindById<ContainerNode>("cyrcle3");
            _roundTxt = _roundBadge.FindById<BitmapTextNode>("roundTxt");
            _extraPicksPPbtn = _boardRight.FindById<ButtonNode>("extraPicksPPbtn");
            _extraPickView = _boardRight.FindById<ControlNode>("extraPickView");
            _milestoneHolder = _milestone.FindById<LinearLayoutGroupNode>("milestoneHolder");
            _starText = _starBadge.FindById<BitmapTextNode>("starText");
            // Both reward holders contain children with the same ids (gameScaleReward, TotalTxt,
            // prizeLine). Scoping each lookup to its own holder yields distinct nodes instead of
            // the same one twice.
            _gameRewardHolder = _centralBoardStates.FindById<RenderStatesNode>("gameRewardHolder");
            _boardRewardHolder = _centralBoardStates.FindById<RenderStatesNode>("boardRewardHolder");
            _extraPickRevard = _extraPickView.FindById<BitmapTextNode>("ExtraPickRevard");
            _gameRewardHoldergameScaleReward = _gameRewardHolder.FindById<ContainerNode>("gameScaleReward");
            _boardRewardHoldergameScaleReward = _boardRewardHolder.FindById<ContainerNode>("gameScaleReward");
            _gameRewardHolderTotalTxt = _gameRewardHolder.FindById<BitmapTextNode>("TotalTxt");
            _boardRewardHolderTotalTxt = _boardRewardHolder.FindById<BitmapTextNode>("TotalTxt");
            _gameRewardHoldergameScaleRewardprizeLine = _gameRewardHoldergameScaleReward.FindById<LinearLayoutGroupNode>("prizeLine");
            _boardRewardHoldergameScaleRewardprizeLine = _boardRewardHoldergameScaleReward.FindById<LinearLayoutGroupNode>("prizeLine");
            base.InitializeComponents();
        }

        public static class States
        {
            /// <summary>
            /// Several nodes share these names. Default goes to the lightning, round badge and star
            /// badge, and Up goes to all three buttons.
            /// </summary>
            public const string Up = "up";
            public const string Anim2 = "anim2";
            public const string Static = "static";
            public const string Hide = "hide";
            public const string Start = "start";
            public const string Default = "default";
            public const string On = "on";
            public const string Visible = "visible";
            public const string ExtraPickText = "extra_pick_text";
            public const string GetMore = "getMore";
        }
    }
}
