/*
 * Declares the lobby jackpot ticker popup with a toggleable ticker and a node that holds winner
 * entries.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.Jackpot
{
    public interface IJackpotLobbyTicker : IPopupV3<Unit>
    {
        bool TickerVisible { get; set; }

        ControlNode WinnersHolder { get; }
    }
}
