/*
 * Shows the popup marking the end of a double-XP period and returns Unit, since it carries no
 * answer. InitializeComponents binds the named scene nodes, after which OnInitialize forces the OK
 * button's label to "OK" and makes a click close the popup. Callers can also drive the OK button's
 * state machine with the "up" or "dis" events, and the close button's with "up".
 */
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/PopupsXp/DoubleXpLevelUpFasterEnd.object")]
    public class DoubleXpEndPopup : PopupV3<Unit>
    {
        protected ControlNode _doubleXpLevelUpFasterEnd;
        protected ButtonNode _closeBtn;
        protected ButtonNode _okBtn;
        protected BitmapTextNode _line0;
        protected BitmapTextNode _line1;
        protected BitmapTextNode _titleText0;
        protected ControlNode _popup_bounds;
        protected BitmapTextNode _btnName;

        public DoubleXpEndPopup(ContainerNode node)
           : base(node) {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Overwrites whatever label the scene object stores for the button, so edits to that
            // text in the scene file have no effect.
            _btnName.TextRenderer.Text = "OK";
            _okBtn.Clicked += () => Close(Unit.Nothing);
        }

        public void CloseBtn_Up() => _closeBtn.StateMachine.SendEvent(States.Up);

        public void OkBtn_Up() => _okBtn.StateMachine.SendEvent(States.Up);

        /// <summary>
        /// Sends the "dis" event defined in States; what that state shows depends on the button's
        /// own state machine in the scene.
        /// </summary>
        public void OkBtn_Dis() => _okBtn.StateMachine.SendEvent(States.Dis);

        #region Scene Initialization

        protected override void InitializeComponents()
        {
            _doubleXpLevelUpFasterEnd = _sceneObject.FindById<ControlNode>("DoubleXpLevelUpFasterEnd");
            _closeBtn = _doubleXpLevelUpFasterEnd.FindById<ButtonNode>("CloseBtn");
            _okBtn = _doubleXpLevelUpFasterEnd.FindById<ButtonNode>("OkBtn");
            _line0 = _doubleXpLevelUpFasterEnd.FindById<BitmapTextNode>("line0");
            _line1 = _doubleXpLevelUpFasterEnd.FindById<BitmapTextNode>("line1");
            _titleText0 = _doubleXpLevelUpFasterEnd.FindById<BitmapTextNode>("TitleText0");
            _popup_bounds = _doubleXpLevelUpFasterEnd.FindById<ControlNode>("popup_bounds");
            _btnName = _okBtn.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }
        #endregion

        public static class States
        {
            public const string Up = "up";
            public const string Dis = "dis";
        }
    }
}
