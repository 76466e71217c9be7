/*
 * Popup layout loaded from the jackpot scene resource. It shows a total-win amount and switches
 * its scene state to the jackpot that was won. SetWinAmount uses the text node looked up in
 * InitializeComponents, so that step must run first.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using ZALVETIA.Common.UI;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Scene.Resources;

namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    [SlotResource("slot/popups/jackpot/scene.object")]
    internal class Slot253JackpotPopup : PopupV3Layout<Unit>
    {
        private AbstractTextRendererNode _totalWinText;

        public Slot253JackpotPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            _totalWinText = _sceneObject.FindById<AbstractTextRendererNode>("totalWin_text");
        }

        public void SetWinAmount(double winAmount)
        {
            // The double amount is shown with comma separators and no other rounding step here.
            _totalWinText.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }

        /// <summary>
        /// The won jackpot picks the popup's jackpot_N state.
        /// </summary>
        public void SetJackpot(int jackpotId)
        {
            _sceneObject.PostStateMachineEvent("jackpot_" + jackpotId);
        }
    }
}
