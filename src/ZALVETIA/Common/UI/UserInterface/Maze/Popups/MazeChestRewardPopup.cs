/*
 * Wraps a chest reward popup scene, loaded from the resource path in the attribute, and drives its
 * animations by sending named events to the state machines of its nodes. InitializeComponents must
 * run first: it resolves every node field by id, each lookup running on a node found earlier, from
 * scaleContainer down to grandPrizeHolder. Until then every field is null and each method fails.
 * The Show, Hide, Up and header-text methods only forward an event, so what they look like on
 * screen depends on the states authored in the scene. GrandPrizeHolder gives outside code the
 * layout group that holds the grand prize content.
 */
using Monosyne.Fsm;
using Monosyne.Localization.Text;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Labels;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Maze;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.StateMachine;

namespace ZALVETIA.Common.UI.UserInterface.Maze.Popups
{
    [DynamicSceneResource("{ReadySetShowMaze}/ChestRewardPopup/scene.object")]
    public class MazeChestRewardPopup : PopupV3Layout<Monosyne.Unit>
    {

        #region Inner Classes

        /// <summary>
        /// Event names sent to the state machines; each must match a state name authored in the
        /// scene, or that node will not react.
        /// </summary>
        public static class States
        {
            #region Popup

            public const string Show = "show";
            public const string Hide = "hide";

            public const string Up = "up";

            public const string ChestText = "chestText";
            public const string BoxText = "boxText";

            #endregion
        }

        #endregion


        #region Fields

        protected BoundsLayoutElementNode _scaleContainer;
        protected ControlNode _popup;

        protected RenderStatesNode _grandPrizeContainer;

        protected ButtonNode _closeBtn;
        
        protected ControlNode _headerText;

        protected LinearLayoutGroupNode _grandPrizeHolder;
        #endregion

        #region Properties

        /// <summary>
        /// Outside code fills this layout group with the grand prize content; it stays null until
        /// InitializeComponents has run.
        /// </summary>
        public LinearLayoutGroupNode GrandPrizeHolder
        {
            get { return _grandPrizeHolder; }
        }

        #endregion

        #region Constructor

        public MazeChestRewardPopup(ContainerNode node) : base(node)
        {
        }

        #endregion

        #region Methods

        public void Popup_Show()
        {
            _popup.StateMachine.SendEvent(States.Show);
        }

        public void Popup_Hide()
        {
            _popup.StateMachine.SendEvent(States.Hide);
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }
        /// <summary>
        /// ChestText and BoxText go to the same header node, so the header shows whichever of the
        /// two was sent last.
        /// </summary>
        public void HeaderText_ChestText()
        {
            _headerText.StateMachine.SendEvent(States.ChestText);
        }
        public void HeaderText_BoxText()
        {
            _headerText.StateMachine.SendEvent(States.BoxText);
        }
        protected override void InitializeComponents()
        {
            // Each lookup runs on a node found by an earlier line, so these assignments must stay
            // in this order.
            _scaleContainer = _sceneObject.FindById<BoundsLayoutElementNode>("scaleContainer");
            _popup = _scaleContainer.FindById<ControlNode>("Popup");
            _grandPrizeContainer = _popup.FindById<RenderStatesNode>("grandPrizeContainer");
            _closeBtn = _popup.FindById<ButtonNode>("CloseBtn");
            _headerText = _popup.FindById<ControlNode>("headerText");
            _grandPrizeHolder = _grandPrizeContainer.FindById<LinearLayoutGroupNode>("grandPrizeHolder");
            // The base call comes last, after every field is assigned.
            base.InitializeComponents();
        }

        #endregion
    }
}
