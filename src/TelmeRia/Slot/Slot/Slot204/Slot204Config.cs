/*
 * Extends the Slot137 configuration, running free spins in slot mode 2 and exposing the states for
 * the jackpot icons.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Slot.Slot204.Jackpot;

namespace TelmeRia.Slot.Slot.Slot204
{
    public class Slot204Config : Slot137.Slot137Config, ISlot204JackpotIconStates
    {
        public override int FreeSpinSlotMode => 2;

        /// <summary>
        /// Regular icons 23–25 and giant icons 39–41 map to the same states 0–2, so each giant
        /// jackpot icon shares the state of the regular icon it maps to.
        /// </summary>
        public IReadOnlyDictionary<int, int> JackpotIconStates { get; } = new Dictionary<int, int>
        {
            {23, 0},
            {24, 1},
            {25, 2},
            
            {Slot204Constants.GiantJackpotIconIds[0], 0},
            {Slot204Constants.GiantJackpotIconIds[1], 1},
            {Slot204Constants.GiantJackpotIconIds[2], 2}
        };
    }
}
