/*
 * Inner jackpot component set up with 5 and the Slot248 jackpot names, which keeps only
 * progressive states whose id is below the jackpot count.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.InnerJackpot;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot248
{
    internal class Slot248JackpotsComponent : InnerJackpotComponent
    {
        public Slot248JackpotsComponent()
            : base(5, Slot248Constants.JackpotNames)
        {
        }

        protected override List<ProgressiveState> GetProgressiveStates(SpinResponse current)
        {
            // Keeps ids under `_jackpotsCount`, e.g. a count of 5 keeps ids 0–4.
            return (current?.ProgressiveStates).Where(x => x.id < _jackpotsCount).ToList();
        }
    }
}
