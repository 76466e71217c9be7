/*
 * Wraps a popup scene object in a popup that yields a bool. InitializeComponents binds named nodes
 * from the scene tree to fields, then OnInitialize wires the play button so that a click closes
 * the popup with true. The public *_Up methods let callers push the "up" event into each button's
 * state machine.
 */
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/PopupsMachine/BonusRecovery.object")]
    public class BonusRecoveryPopup : PopupV3<bool>
    {
        protected ControlNode _bonusRecovery;
        protected ButtonNode _closeBtn;
        protected ButtonNode _playBtn;
        protected BitmapTextNode _titleText;
        protected BitmapTextNode _line0;
        protected BitmapTextNode _line1;
        protected ControlNode _popup_bounds;
        protected BitmapTextNode _btnName;

        public BonusRecoveryPopup(ContainerNode node)
           : base(node) {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _playBtn.Clicked += () => Close(true);
        }

        public void CloseBtn_Up() => _closeBtn.StateMachine.SendEvent(States.Up);

        public void PlayBtn_Up() => _playBtn.StateMachine.SendEvent(States.Up);

        #region Scene Initialization

        protected override void InitializeComponents()
        {
            // Every lookup below is scoped to the BonusRecovery node, and BtnName is searched
            // inside the play button, so these ids must exist at those places in the scene.
            _bonusRecovery = _sceneObject.FindById<ControlNode>("BonusRecovery");
            _closeBtn = _bonusRecovery.FindById<ButtonNode>("CloseBtn");
            _playBtn = _bonusRecovery.FindById<ButtonNode>("PlayBtn");
            _titleText = _bonusRecovery.FindById<BitmapTextNode>("TitleText");
            _line0 = _bonusRecovery.FindById<BitmapTextNode>("line0");
            _line1 = _bonusRecovery.FindById<BitmapTextNode>("line1");
            _popup_bounds = _bonusRecovery.FindById<ControlNode>("popup_bounds");
            _btnName = _playBtn.FindById<BitmapTextNode>("BtnName");
            // Runs after the fields are assigned, so the base sees them already set.
            base.InitializeComponents();
        }
        #endregion

        public static class States
        {
            public const string Up = "up";
        }
    }

    
}
