using Monosyne;
using Monosyne.Ext;
using Monosyne.Models;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;

namespace ZALVETIA.Common.UI.UserInterface.Popups.StartSlot.V3
{
    /// <summary>
    /// The popup a slot shows when it starts: plays the state it is given, and can be closed (by its
    /// back button or back navigation) only when Init allowed it.
    /// </summary>
    [SlotResource("slot/popups/start/scene.object")]
    public class StartSlotPopup : PopupV3Layout<Unit>, IStartSlotPopup
    {
        private ButtonNode _backButton;
        private bool _isPossibleClose;

        public StartSlotPopup(ContainerNode node) : base(node)
        {
        }

        public TransformModel PopupTransformModel => _sceneObject.GetTransformModel();

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _backButton = _sceneObject.FindById<ButtonNode>(DefaultPopupIds.BackButton);
            if (_backButton != null)
                _backButton.Clicked += Close;
        }

        public virtual void Init(string animName, bool isPossibleClose)
        {
            _isPossibleClose = isPossibleClose;
            if (_backButton != null)
                _backButton.Hidden = !isPossibleClose;
            ShowCustomState(animName);
        }

        /// <summary>
        /// The state id must be one of the scene's states.
        /// </summary>
        public void ShowCustomState(string stateId)
        {
            _sceneObject.PostStateMachineEvent(stateId);
        }

        /// <summary>
        /// Back navigation is handled either way; it closes the popup only when closing is allowed.
        /// </summary>
        public override bool OnNavigateBack()
        {
            if (_isPossibleClose)
                return base.OnNavigateBack();
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (_backButton != null)
                _backButton.Clicked -= Close;
            base.Dispose(disposing);
        }
    }
}
