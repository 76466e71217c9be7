using Monosyne.Ext;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;

namespace TelmeRia.Slot.Slot.Slot177.Jackpot
{
    /// <summary>
    /// Slot 177's jackpot win popup: besides the win, its page shows how many rapid fire icons made the
    /// jackpot, as the state "rapid_fire_{count}".
    /// </summary>
    internal class Slot177JackpotPopup : InnerJackpotPopupV3
    {
        private const string RapidFireStatePattern = "rapid_fire_{0}";

        public Slot177JackpotPopup(ContainerNode node) : base(node)
        {
        }

        public void SetRapidFireState(int iconsAmount)
        {
            _sceneObject.BfSearch(DefaultPopupIds.Page).PostStateMachineEvent(string.Format(RapidFireStatePattern, iconsAmount));
        }
    }
}
