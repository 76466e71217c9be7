using Monosyne.Ext;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot
{
    /// <summary>
    /// The win popup of a machine with several jackpots: its "page" node has one state for each
    /// jackpot, "jackpot_{id}".
    /// </summary>
    public class InnerJackpotPopupWithMultipleStates : InnerJackpotPopupV3
    {
        private const string JackpotStatePattern = DefaultPopupIds.Jackpot + "_{0}";

        public InnerJackpotPopupWithMultipleStates(ContainerNode node) : base(node)
        {
        }

        public void SetJackpotState(int jackpotId)
        {
            _sceneObject.BfSearch(DefaultPopupIds.Page).PostStateMachineEvent(string.Format(JackpotStatePattern, jackpotId));
        }
    }
}
