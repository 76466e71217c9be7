using Monosyne.Ext;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;

namespace TelmeRia.Slot.Slot.Slot141.Jackpot
{
    /// <summary>
    /// Slot 141's jackpot win popup: besides the win, its page shows the jackpot's state (the number
    /// of jackpot icons that made it; Slot167 gives its panel item's state id).
    /// </summary>
    internal class Slot141JackpotPopup : InnerJackpotPopupV3
    {
        public Slot141JackpotPopup(ContainerNode node) : base(node)
        {
        }

        public void SetState(int state)
        {
            _sceneObject.BfSearch(DefaultPopupIds.Page).PostStateMachineEvent(state.ToString());
        }
    }
}
