/*
 * Runs the MiniGame111 game unchanged under minigame id 126, passing the services straight to its
 * base.
 */
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    public class MiniGame126 : MiniGame111
    {
        public MiniGame126(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(gameService, startParams, game, 126)
        {
        }
    }
}
