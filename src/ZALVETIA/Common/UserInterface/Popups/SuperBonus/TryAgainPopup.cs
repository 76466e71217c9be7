/*
 * Binds a try-again popup's nodes from its scene and closes the popup with true when the try-again
 * button is clicked. Only that button gets a click handler here. CloseBtn_Up and TryAgainBtn_Up
 * send an "up" event to the matching button's state machine.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UserInterface.Popups.SuperBonus
{
    [SceneResource("SuperBonus/SuperBonusPopups/sceneSuperBonusTryAgain.object")]
    public sealed class TryAgainPopup : PopupV3Layout<bool>
    {
        protected ControlNode _tryAgainRespin;
        protected ButtonNode _closeBtn;
        protected ButtonNode _tryAgainBtn;
        protected BitmapTextNode _line0;
        protected BitmapTextNode _line1;
        protected BitmapTextNode _btnName;

        public static class States
        {
            public const string Up = "up";
        }

        public TryAgainPopup(ContainerNode root) : base(root)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Closing with true reports the retry choice as the popup's bool result.
            _tryAgainBtn.Clicked += () => { Close(true); };
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        public void TryAgainBtn_Up()
        {
            _tryAgainBtn.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            // Every other node is searched under TryAgainRespin, and the label under the try-again
            // button, so those parents are found first.
            _tryAgainRespin = _sceneObject.FindById<ControlNode>("TryAgainRespin");
            _closeBtn = _tryAgainRespin.FindById<ButtonNode>("CloseBtn");
            _tryAgainBtn = _tryAgainRespin.FindById<ButtonNode>("TryAgainBtn");
            _line0 = _tryAgainRespin.FindById<BitmapTextNode>("line0");
            _line1 = _tryAgainRespin.FindById<BitmapTextNode>("line1");
            _btnName = _tryAgainBtn.FindById<BitmapTextNode>("BtnName");

            base.InitializeComponents();
        }
    }
}
