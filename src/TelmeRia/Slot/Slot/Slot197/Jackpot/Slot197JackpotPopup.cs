/*
 * Jackpot popup that adds a coins state to its multi-state base by posting the coins event to its
 * scene's state machine.
 */
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using Monosyne.Scene.V3;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot197.Jackpot
{
    internal class Slot197JackpotPopup : InnerJackpotPopupWithMultipleStates
    {
        private const string CoinsStateId = "coins";

        public Slot197JackpotPopup(ContainerNode node) : base(node)
        {
        }

        public void SetCoinsState()
        {
            _sceneObject.PostStateMachineEvent(CoinsStateId);
        }
    }
}
