/*
 * Reuses the inherited jackpot behaviour unchanged except that jackpot animations are always
 * started in their non-counting mode.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Slot.Slot.Slot196;
using TelmeRia.Slot.SlotCommon.Slot125.Config;

namespace TelmeRia.Slot.Slot.Slot211
{
    /// <summary>
    /// Same as the Slot196 jackpot component, except jackpot animations always start without
    /// counting.
    /// </summary>
    class Slot211JackpotComponent : Slot196JackpotComponent
    {
        public Slot211JackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig) : base(jackpotProgressiveIds, slotConfig)
        {
        }

        protected override void StartJackpotsAnimations(bool doNotCount = false)
        {
            // The incoming doNotCount value is ignored and true is always passed, so even a caller
            // passing false gets the non-counting start.
            base.StartJackpotsAnimations(true);
        }
    }
}
