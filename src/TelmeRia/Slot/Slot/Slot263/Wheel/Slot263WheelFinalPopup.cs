/*
 * Popup that shows a wheel win amount in every total-win text node of its scene and closes through
 * its back button. InitializeComponents must find the nodes before SetWinAmount can use them.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using Monosyne.Ext;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    [SlotResource("slot/popups/final/scene.object")]
    internal class Slot263WheelFinalPopup : PopupV3Layout<Unit>
    {
        private ButtonNode _backButton;
        private IList<AbstractTextRendererNode> _totalWinTexts;

        public Slot263WheelFinalPopup(ContainerNode node) : base(node){}

        protected override void InitializeComponents()
        {
            _backButton = _sceneObject.FindById<ButtonNode>("back_button");
            // Collects every node with this id, so the same amount is written to each of them, and
            // none are written if there are no such nodes.
            _totalWinTexts = _sceneObject.FindAllById<AbstractTextRendererNode>("totalwin_text");
        }

        /// <summary>
        /// Shows the wheel's win in every total-win text; the back button closes the popup.
        /// </summary>
        public void SetWinAmount(long winAmount)
        {
            _backButton.Clicked += () => Close(Unit.Nothing);
            foreach (var text in _totalWinTexts)
                text.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }
    }
}
