/*
 * Respins end popup loaded from the endrespins scene; SetState posts "big_win" or "win" to its
 * scene state machine.
 */
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot210
{
    [SlotResource("slot/popups/endrespins/scene.object")]
    internal class Slot210RespinsWinPopup : InnerJackpotPopupV3
    {
        public Slot210RespinsWinPopup(ContainerNode node) : base(node)
        {
        }

        public void SetState(bool isBigWin)
        {
            _sceneObject.PostStateMachineEvent(isBigWin ? "big_win" : "win");
        }
    }
}
