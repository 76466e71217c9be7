/*
 * A variant of the Book0 pick game that keeps all of its behaviour and changes only the layout
 * config it loads.
 */
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame.MiniGame179
{
    public class MiniGame179Book1 : MiniGame179Book0
    {
        public MiniGame179Book1(IGameService gameService, MinigameStartParams startParams, SlotsGame game) 
            : base(gameService, startParams, game) { }

        protected override string GetConfigFileName()
        {
            return "bonus/book/book1.xml";
        }
    }
}
