/*
 * A MiniGame111 variant with id 129 by default that uses six picks and truncates the total win.
 */
using System;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    public class MiniGame129 : MiniGame111
    {
        protected override int PickCount => 6;

        public MiniGame129(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int minigameId = 129) : base(gameService, startParams, game, minigameId)
        {
        }

        protected override double FormatTotalWin(double totalWin)
        {
            // Math.Truncate drops the fraction toward zero, so 12.75 becomes 12 and -3.5 becomes
            // -3.
            return Math.Truncate(totalWin);
        }
    }
}
