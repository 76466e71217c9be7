/*
 * Free-spins end popup view that adds a denomination text block to the base popup loaded from the
 * listed scene resource. Initialization finds the text node and its value child. The two setters
 * write the remaining progress number and switch the text node's state machine.
 */
using ZALVETIA.Common.UI.UserInterface.Popups.FreeSpins.End.V3;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End
{
    [SlotResource("slot/popups/freespins/scene.object")]
    public class Slot278FreeSpinsEndPopup : EndFreeSpinsPopupBase
    {
        private ControlNode _denominationText;
        private AbstractTextRendererNode _denominationTextValue;

        public Slot278FreeSpinsEndPopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Both lookups must have run in OnInitialize before either setter is called, because
            // the setters use these fields without null checks.
            _denominationText = _sceneObject.FindById<ControlNode>("fs_text");
            _denominationTextValue = _denominationText.FindById<AbstractTextRendererNode>("step_text");
        }

        public void SetProgressRemaining(int remainingValue)
        {
            _denominationTextValue.TextRenderer.Text = remainingValue.ToString();
        }

        public void SetDenominationEnabled(bool isEnabled)
        {
            // Enabled denomination posts "default" and disabled posts "bet_up" to the text node's
            // state machine.
            var state = isEnabled ? "default" : "bet_up";
            _denominationText.PostStateMachineEvent(state);
        }
    }
}
