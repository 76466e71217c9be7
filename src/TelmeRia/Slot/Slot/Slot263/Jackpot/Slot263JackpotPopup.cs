/*
 * Popup layout loaded from the jackpot popup scene resource. SetWin writes the formatted win
 * amount and posts a jackpot-specific event to the scene's state machine.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot263.Jackpot
{
    [SlotResource("slot/popups/jackpot/scene.object")]
    internal class Slot263JackpotPopup : PopupV3Layout<Unit>
    {
        private AbstractTextRendererNode _totalWinText;

        public Slot263JackpotPopup(ContainerNode node) : base(node)
        {
        }

        public void SetWin(int jackpotId, double winAmount)
        {
            _totalWinText.TextRenderer.Text = winAmount.ToCommaSeparatedString();
            
            // The event name carries the id; e.g. jackpotId 2 posts "jackpot_2".
            _sceneObject.PostStateMachineEvent($"jackpot_{jackpotId}");
        }
    }
}
