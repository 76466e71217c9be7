/*
 * Popup layout that shows a progress-bonus total win and closes with no result value when its back
 * button is clicked. The text and button nodes are looked up once in InitializeComponents,
 * SetWinAmount writes the formatted amount into the text node, and Dispose detaches the click
 * handler.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot282.Puzzle
{
    [SlotResource("slot/progress_map/win/scene.object")]
    public class Slot282EndProgressBonusPopup : PopupV3Layout<Unit>
    {
        private BitmapTextNode _totalWinText;
        private ButtonNode _closeButton;

        public Slot282EndProgressBonusPopup(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Needs InitializeComponents to have run first, since the text node is only found there.
        /// </summary>
        public void SetWinAmount(double winAmount)
        {
            _totalWinText.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }
        
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // These ids must match nodes in the scene file named by the SlotResource attribute.
            _totalWinText = _sceneObject.FindById<BitmapTextNode>("totalwin_text");
            _closeButton = _sceneObject.FindById<ButtonNode>("back_button");

            // Removed again in Dispose.
            _closeButton.Clicked += OnClosePressed;
        }

        private void OnClosePressed()
        {
            // The popup's result type is Unit, so closing returns no value.
            Close(Unit.Nothing);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _closeButton.Clicked -= OnClosePressed;
        }
    }
}
