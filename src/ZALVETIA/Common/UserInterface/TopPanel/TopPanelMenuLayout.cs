/*
 * Wraps the top panel's menu node and reaches its buttons by id on each call, with nothing cached,
 * so a renamed node only fails when it is used.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Managers.TotalRewardSocial;
using ZALVETIA.Common.Model.Utils;

namespace ZALVETIA.Common.UserInterface.TopPanel
{
    /// <summary>
    /// The top panel's drop-down menu: its buttons are the menu's nodes of the same name; a removed button is hidden
    /// and out of the layout until it is added again.
    /// </summary>
    public class TopPanelMenuLayout : ITopPanelMenuLayout
    {
        public const string SoundCheckBoxName = "SoundCheckBox";
        public const string VipBoxButtonName = "VipBoxBtn";
        public const string TrsButtonName = "TrsBtn";

        private readonly ControlNode _menu;

        public TopPanelMenuLayout(ControlNode menu)
        {
            _menu = menu;
        }

        public AbstractNode AsSceneObject => _menu;

        public ButtonNode GetButtonByName(string buttonName)
        {
            return _menu.FindById<ButtonNode>(buttonName);
        }

        /// <summary>
        /// Removal only hides the button: it stays in the node tree, and AddButtonByName shows it
        /// again.
        /// </summary>
        public void RemoveButtonByName(string buttonName)
        {
            GetButtonByName(buttonName).Visible = false;
        }

        public void AddButtonByName(string buttonName)
        {
            GetButtonByName(buttonName).Visible = true;
        }

        public CheckBoxNode GetSoundCheckBox()
        {
            return _menu.FindById<CheckBoxNode>(SoundCheckBoxName);
        }

        public void SetVipBoxButtonNoOfMessages(int noOfMessages)
        {
            var vipBox = GetButtonByName(VipBoxButtonName);
            // The bubble and the text are looked up inside the VIP box button itself, not in the
            // menu at large.
            UIUtils.SetTipCount(vipBox.FindById<ControlNode>("MessagesBubble"), vipBox.FindById<BitmapTextNode>("MessagesText"), noOfMessages, true);
        }

        public void SwitchToTrsState(TrsStatusType currentStatus)
        {
            // The status enum's name is the state name on the TRS button.
            GetButtonByName(TrsButtonName).StateMachine.SendEvent(currentStatus.ToString());
        }

        public void Dispose()
        {
            // Disposing the layout disposes the menu node it was given, so the owner must not use
            // or dispose that node again afterwards.
            _menu.Dispose();
        }
    }
}
