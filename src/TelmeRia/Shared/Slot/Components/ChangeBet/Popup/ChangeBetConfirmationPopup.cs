using System;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.Slot.Components.ChangeBet.Popup
{
    /// <summary>
    /// Asks the player to confirm a bet change: the OK button raises OnConfirmed and closes the popup, the cancel
    /// button only closes it.
    /// </summary>
    [SlotResource("slot/popups/change_bet_confirmation/scene.object")]
    public class ChangeBetConfirmationPopup : PopupV3Layout<Unit>
    {
        private ButtonNode _okButton;
        private ButtonNode _cancelButton;

        public event Action OnConfirmed;

        public ChangeBetConfirmationPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _okButton = _sceneObject.FindById<ButtonNode>("OkBtn");
            _cancelButton = _sceneObject.FindById<ButtonNode>("CancelBtn");
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _okButton.Clicked += () =>
            {
                OnConfirmed?.Invoke();
                Close();
            };
            _cancelButton.Clicked += () => Close();
        }
    }
}
