/*
 * Drives the golden room button in the lobby, built from the scene object named in the
 * SceneResource attribute. InitializeComponents looks up the container, the button, its background
 * and its label by id, and OnInitialize hooks the button's click. SetData stores the model and
 * picks the button state from it. Clicks go back to the model, and each visual change is a string
 * event sent to the button's state machine.
 */
using ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels;
using Monosyne.Fsm;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items
{
    /// <summary>
    /// Golden room button
    /// </summary>
    [SceneResource("Lobby/sceneBtnGoldenRoom.object")]
    public class LobbyGoldenRoomButtonUiControl : LobbyUiControl, IDataView<GoldenRoomButtonModel>, IScrollItem
    {
        /// <summary>
        /// Stays null until SetData is called, so clicks before then do nothing.
        /// </summary>
        private GoldenRoomButtonModel _model;

        protected ControlNode _containerBtn;

        protected ButtonNode _goldenRoomBtn;

        protected ColorCorrectionNode _buttonBackground;

        protected BitmapTextNode _labelText0;
        /// <summary>
        /// Returns the whole loaded scene object, not the inner _containerBtn node.
        /// </summary>
        public override AbstractNode Container
        {
            get
            {
                return _sceneObject;
            }
        }

        public LobbyGoldenRoomButtonUiControl(ContainerNode root) : base(root)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Uses _goldenRoomBtn, which InitializeComponents assigns.
            _goldenRoomBtn.Clicked += OnClick;
        }

        /// <summary>
        /// Показать надпись, что этот ТД откроется с места N.
        /// </summary>
        public void ShowLockedTooltip(int level)
        {
            DrawOrder = 100;
            // The level is handed to the label's renderer as a number, so a level of 5 shows 5 in
            // the text before the show_label event reveals it.
            _labelText0.TextLineRenderer.Number = level;

            GoldenRoomBtn_ShowLabel();
        }

        public void SetContestState(bool isEnabled)
        {
            // True sends "up" and false sends "upContests"; no other state is chosen here.
            if (isEnabled)
            {
                GoldenRoomBtn_Up();
            }
            else
            {
                GoldenRoomBtn_UpContests();
            }
        }

        public void SetData(GoldenRoomButtonModel model)
        {
            _model = model;
            // The state is set once from the model here, so a later change to GoldenRoomEnabled
            // shows only after SetData is called again.
            SetContestState(model.GoldenRoomEnabled);
        }

        private void OnClick()
        {
            _model?.OnClick(this);
        }

        #region States

        /// <summary>
        /// Each GoldenRoomBtn_ method below sends exactly one of these strings as an event to the
        /// button's state machine.
        /// </summary>
        public static class States
        {
            public const string HideLabel = "hide_label";
            public const string ShowLabel = "show_label";
            public const string UpContests = "upContests";
            public const string BlinkingContests = "blinkingContests";
            public const string Up = "up";
            public const string Dis = "dis";
            public const string Up2 = "up2";
        }

        public void GoldenRoomBtn_HideLabel()
        {
            _goldenRoomBtn.StateMachine.SendEvent(States.HideLabel);
        }

        public void GoldenRoomBtn_ShowLabel()
        {
            _goldenRoomBtn.StateMachine.SendEvent(States.ShowLabel);
        }

        public void GoldenRoomBtn_UpContests()
        {
            _goldenRoomBtn.StateMachine.SendEvent(States.UpContests);
        }

        public void GoldenRoomBtn_BlinkingContests()
        {
            _goldenRoomBtn.StateMachine.SendEvent(States.BlinkingContests);
        }

        public void GoldenRoomBtn_Up()
        {
            _goldenRoomBtn.StateMachine.SendEvent(States.Up);
        }

        public void GoldenRoomBtn_Dis()
        {
            _goldenRoomBtn.StateMachine.SendEvent(States.Dis);
        }

        public void GoldenRoomBtn_Up2()
        {
            _goldenRoomBtn.StateMachine.SendEvent(States.Up2);
        }

        #endregion States

        protected override void InitializeComponents()
        {
            // The ids are nested: the button is searched inside the container, and the background
            // and label inside the button.
            _containerBtn = _sceneObject.FindById<ControlNode>("ContainerBtn");
            _goldenRoomBtn = _containerBtn.FindById<ButtonNode>("GoldenRoomBtn");
            _buttonBackground = _goldenRoomBtn.FindById<ColorCorrectionNode>("ButtonBackground");
            _labelText0 = _goldenRoomBtn.FindById<BitmapTextNode>("LabelText0");
            base.InitializeComponents();
        }
    }
    /// <summary>
    /// Lobby button widget base class.
    /// </summary>
    public abstract class LobbyUiControl : ScrollItemUiControl
    {
        /// <summary>
        /// Gives each lobby item the node that represents it.
        /// </summary>
        public abstract AbstractNode Container { get; }

        protected LobbyUiControl(ContainerNode abstractNode) : base(abstractNode)
        {
        }
    }
}
