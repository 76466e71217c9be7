/*
 * Popup for the "slot/popups/cash_pay/scene.object" scene that shows a win amount in its
 * "pay_text" bitmap text node.
 */
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot180
{
    [SlotResource("slot/popups/cash_pay/scene.object")]
    internal class Slot180CashPayPopup : PopupV3Layout<Unit>
    {
        private const string PayTextName = "pay_text";

        private BitmapTextNode _text;

        public Slot180CashPayPopup(ContainerNode node)
            : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // The text node is looked up here, after base initialization, so SetWinAmount can only
            // be used once InitializeComponents has run.
            _text = _sceneObject.FindById<BitmapTextNode>(PayTextName);
        }

        public void SetWinAmount(long winAmount)
        {
            _text.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }
    }
}
