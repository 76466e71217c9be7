/*
 * Popup that shows the amount won in the Slot112 mini-game; Slot112ProgressBonus creates it under
 * the name win, win_gold or win_silver, calls SetWin and then shows it.
 */
using ZALVETIA.Common.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using Unit = Monosyne.Unit;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot112.ProgressPanel
{
    [DynamicSlotResource("slot/popups/progressbar/{0}/scene.object")]
    public class Slot112MiniGameWinPopup : PopupV3Layout<Unit>
    {
        private ButtonNode _backButton;
        private BitmapTextNode _winAmountTextNode;

        public Slot112MiniGameWinPopup(ContainerNode node)
            : base(node)
        {
        }

        public void SetWin(long value)
        {
            // The amount becomes the text of the bitmap text node, formatted by
            // ToCommaSeparatedString.
            _winAmountTextNode.TextRenderer.Text = value.ToCommaSeparatedString();
        }
    }
}
