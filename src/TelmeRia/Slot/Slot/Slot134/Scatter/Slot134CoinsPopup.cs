/*
 * The slot 134 coins popup shows a single prize amount. It is bound to its scene object through
 * the resource attribute. InitializeComponents looks up the "scatter_pay" control and its text
 * field by id. That has to run before SetWinAmount, Show or Hide, which use those two nodes.
 */
namespace TelmeRia.Slot.Slot.Slot134.Scatter
{
    using System.Threading.Tasks;

    using ZALVETIA.Common.UI.UserInterface.Popups;

    using Monosyne;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;

    using Slots.Common.Scene.Resources.Slot;

    /// <summary>
    /// Ties this layout to the coins scene object, so the UI factory can create it by type alone.
    /// </summary>
    [SlotResource("slot/popups/coins/scene.object")]
    internal class Slot134CoinsPopup : PopupV3Layout<Unit>
    {
        protected ControlNode ScatterPay;
        protected BitmapTextNode ScatterPayTextField;

        public Slot134CoinsPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            ScatterPay = _sceneObject.FindById<ControlNode>("scatter_pay");
            ScatterPayTextField = _sceneObject.FindById<BitmapTextNode>("scatter_pay_txt");
        }

        public void SetWinAmount(long value)
        {
            // Writes the amount through the comma-separating formatter rather than the raw number.
            ScatterPayTextField.TextRenderer.Text = value.ToCommaSeparatedString();
        }

        public Task Show()
        {
            // Show and Hide only post state-machine events to the "scatter_pay" node and return
            // that task; the caller awaits them in turn.
            return ScatterPay.PostStateMachineEventAsync("show");
        }

        public Task Hide()
        {
            return ScatterPay.PostStateMachineEventAsync("hide");
        }
    }
}
