/*
 * End-of-respins popup loaded from a slot scene resource. InitializeComponents finds the back
 * button and two text nodes. Init then fills the texts and makes the back button close the popup
 * with Unit.Nothing. Init must come after InitializeComponents, because it uses the fields set
 * there.
 */
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Slot.Slot.Slot268.ReSpinsPopups
{
    [SlotResource("slot/popups/endrespins/scene.object")]
    public class Slot268EndReSpinsPopup : PopupV3Layout<Unit>
    {
        public event System.Action<bool> Selected;

        private ButtonNode _backButton;
        protected AbstractTextRendererNode _totalWinText;
        protected AbstractTextRendererNode _reSpinsCountText;

        public Slot268EndReSpinsPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _backButton = _sceneObject.FindById<ButtonNode>("back_button");
            _totalWinText = _sceneObject.FindById<AbstractTextRendererNode>("totalWin_text");
            _reSpinsCountText = _sceneObject.FindById<AbstractTextRendererNode>("respin_text");
        }

        public void Init(double winAmount, string reSpinsCount)
        {
            _backButton.Clicked += () =>
            {
                Close(Unit.Nothing);
            };
            // The respin count arrives already formatted as a string. It is empty when the
            // response has no counter feature.
            _reSpinsCountText.TextRenderer.Text = reSpinsCount;
            _totalWinText.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }
    }
}
