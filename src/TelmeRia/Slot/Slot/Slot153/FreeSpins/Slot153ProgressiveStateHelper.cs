/*
 * Decides from the first active game zone which reel engines take part in the progressive. No
 * zones means no engine, zone 2 means engines 0–6, zone 3 means all engines, and any other zone
 * means engines 0–4. For example, zone 2 with engine 7 returns false.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot119.FreeSpins;
using Slots.Common.API.Model.Machine;
using XLog;

namespace TelmeRia.Slot.Slot.Slot153.FreeSpins
{
    internal class Slot153ProgressiveStateHelper : Slot119ProgressiveStateHelper
    {
        protected override int ProgressiveStateId => 3;

        public override bool IsProgressiveEngineActive(SpinResponse current, int reelEngineIndex)
        {
            if (current.ActiveGameZones == null || current.ActiveGameZones.Count == 0)
                return false;

            switch (current.ActiveGameZones[0])
            {
                case 2: return reelEngineIndex < 7;
                case 3: return true;
                default: return reelEngineIndex < 5;
            }
        }
    }
}
