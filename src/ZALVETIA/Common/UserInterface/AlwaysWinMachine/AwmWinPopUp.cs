/*
 * A popup with a bool result that shows a total win and lets calling code drive its close button
 * through the button's state machine.
 */
using ZALVETIA.Common.UI.UserInterface;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.AlwaysWinMachine
{
    [SceneResource("CollectiblesAlwaysWinMachine/WinPopup/scene.object")]
    public class AwmWinPopUp : Popups.PopupV3<bool>
    {
        public AwmWinPopUp(ContainerNode node) : base(node)
        {
        }

        public void ShowTotalWin(double winAmount)
        {
            // Casting to long drops the fraction, so 1234.9 shows as the comma-separated form of
            // 1234. string.Format returns that text unchanged because it contains no braces.
            _win_num.TextRenderer.Text = string.Format(((long)winAmount).ToCommaSeparatedString());
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        protected override void InitializeComponents()
        {
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _win_num = _sceneObject.FindById<BitmapTextNode>("win_num");
            base.InitializeComponents();
        }

        protected ButtonNode _closeBtn;
        protected BitmapTextNode _win_num;

        /// <summary>
        /// Holds the event names that are sent to the close button's state machine.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
        }
    }
}
