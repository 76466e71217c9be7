/*
 * Runs the MiniGame102 three-wheel bonus game unchanged, registering it under sub-game id 103.
 */
using TelmeRia.Minigame.Common;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.TopPanelEvents;
using MinigameEngine.Core;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{   
    public class MiniGame103 : MiniGame102
    {
        public MiniGame103(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(gameService, startParams, game, 1, 103)
        { }
    }
}
