using System;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;

namespace ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.Start.V3
{
    /// <summary>
    /// The respins start popup (the start counterpart of "slot/popups/endrespins"): shows the respins
    /// won, in the state the machine picks (its default state unless SetStartState names another), and
    /// closes from its start button.
    /// </summary>
    [SlotResource("slot/popups/startrespins/scene.object")]
    public class StartReSpinPopup : PopupV3Layout<Unit>, IStartReSpinPopup
    {
        private AbstractTextRendererNode _reSpinsCountText;
        private ButtonNode _startButton;

        public StartReSpinPopup(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Raised once the popup is open.
        /// </summary>
        public event Action Showed
        {
            add => OnOpened += value;
            remove => OnOpened -= value;
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _reSpinsCountText = _sceneObject.FindById<AbstractTextRendererNode>(DefaultPopupIds.TextField);
            _startButton = _sceneObject.FindById<ButtonNode>(DefaultPopupIds.StartButton);
            if (_startButton != null)
                _startButton.Clicked += Close;
        }

        /// <summary>
        /// Shows the respins the player has now; machines pass the count the respins start with.
        /// </summary>
        public void Init(int maxReSpinAmount, long currentReSpins)
        {
            _reSpinsCountText.TextRenderer.Text = currentReSpins.ToString();
        }

        /// <summary>
        /// The state id must be one of the scene's states (as "respins_super").
        /// </summary>
        public void SetStartState(string stateId)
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
