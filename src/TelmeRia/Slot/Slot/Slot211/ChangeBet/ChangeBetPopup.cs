/*
 * Modal change-bet popup loaded from the resource named in the attribute, with a bool result: the
 * cancel button closes it with false and the back button closes it with true.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot211.ChangeBet
{
    [SlotResource("slot/popups/change_bet/scene.object")]
    public class ChangeBetPopup : PopupV3Layout<bool>
    {
        private ButtonNode _cancelButton;
        private ButtonNode _backButton;

        public ChangeBetPopup(ContainerNode node) : base(node)
        {
        }
        
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _cancelButton = _sceneObject.FindById<ButtonNode>("cancel_button");
            _backButton = _sceneObject.FindById<ButtonNode>("back_button");
            // ChangeBetPopupController completes with this value, and the multiplier component
            // applies the requested bet change only when the value is true.
            _cancelButton.Clicked += () => Close(false);
            _backButton.Clicked += () => Close(true);
        }
    }
}
