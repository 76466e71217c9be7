using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Slot.SlotMarket
{
    /// <summary>
    /// A machine's market popup (a book or farm of items bought with the slot's gems); once it has closed, the
    /// market component reads what the collects won: coins, a bonus game, free spins, and the last collect's answer.
    /// </summary>
    public abstract class BaseSlotMarketPopup : PopupV3Layout<Unit>
    {
        protected BaseSlotMarketPopup(ContainerNode node) : base(node)
        {
        }

        public abstract double WinAmount { get; protected set; }

        public abstract bool IsBonusWin { get; protected set; }

        public abstract bool IsFreeSpinsWin { get; protected set; }

        public abstract CollectResponse LastCollectResponse { get; protected set; }
    }
}
