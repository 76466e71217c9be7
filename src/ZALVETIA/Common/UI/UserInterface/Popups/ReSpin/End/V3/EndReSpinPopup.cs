using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.End.V3
{
    /// <summary>
    /// The common respins end popup (the scene and ids the machines' own end popups use): shows the
    /// respins win, in its win or lose state, and closes from its back button.
    /// </summary>
    [SlotResource("slot/popups/endrespins/scene.object")]
    public class EndReSpinPopup : PopupV3Layout<Unit>
    {
        private const string TotalWinTextId = "totalWin_text";
        private const string BackButtonId = "back_button";

        private AbstractTextRendererNode _totalWinText;
        private ButtonNode _backButton;

        public EndReSpinPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _totalWinText = _sceneObject.FindById<AbstractTextRendererNode>(TotalWinTextId);
            _backButton = _sceneObject.FindById<ButtonNode>(BackButtonId);
            if (_backButton != null)
                _backButton.Clicked += Close;
        }

        public void Init(double winAmount)
        {
            _totalWinText.TextRenderer.Text = winAmount.ToCommaSeparatedString();
            _sceneObject.PostStateMachineEvent(winAmount > 0 ? "win" : "lose");
        }

        protected override void Dispose(bool disposing)
        {
            if (_backButton != null)
                _backButton.Clicked -= Close;
            base.Dispose(disposing);
        }
    }
}
