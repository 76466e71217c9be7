using Monosyne;
using Monosyne.Ext;
using Monosyne.Models;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;

namespace ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.Start.V3
{
    /// <summary>
    /// The free spins start popup: shows the spins won in the default state on a first grant and in
    /// the additional state on a retrigger, and closes from its start button.
    /// </summary>
    [SlotResource("slot/popups/freespins/start/scene.object")]
    public class StartFreeSpinsPopup : PopupV3Layout<Unit>, IStartFreeSpinsPopup
    {
        private AbstractTextRendererNode _freeSpinsCountText;
        private ButtonNode _startButton;

        public StartFreeSpinsPopup(ContainerNode node) : base(node)
        {
        }

        public TransformModel PopupTransformModel => _sceneObject.GetTransformModel();

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _freeSpinsCountText = _sceneObject.FindById<AbstractTextRendererNode>(DefaultPopupIds.FreeSpinText);
            _startButton = _sceneObject.FindById<ButtonNode>(DefaultPopupIds.StartButton);
            if (_startButton != null)
                _startButton.Clicked += Close;
        }

        public void SetFreeSpinsCount(int count)
        {
            _freeSpinsCountText.TextRenderer.Text = count.ToString();
        }

        public void ShowDefaultState()
        {
            ShowCustomState(DefaultPopupIds.Default);
        }

        public void ShowAdditionalFreeSpinsState()
        {
            ShowCustomState(DefaultPopupIds.FreeSpinsAdd);
        }

        /// <summary>
        /// The state id must be one of the scene's states.
        /// </summary>
        public void ShowCustomState(string stateId)
        {
            _sceneObject.PostStateMachineEvent(stateId);
        }

        protected override void Dispose(bool disposing)
        {
            if (_startButton != null)
                _startButton.Clicked -= Close;
            base.Dispose(disposing);
        }
    }
}
