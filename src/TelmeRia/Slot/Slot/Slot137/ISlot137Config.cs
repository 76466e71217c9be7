using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.RespinsSlot;

using Monosyne.Scene;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using Monosyne.Actions;
using Monosyne.Actions.Interval;


using ReelsEngine;

using TelmeRia.Core;
using TelmeRia.Core.BaseGame;

using TelmeRia.Core.ReelNetAPI;

using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Shared.Slot;

namespace TelmeRia.Slot.Slot.Slot137
{
    /// <summary>
    /// IndianCashier game config
    /// </summary>
    public interface ISlot137Config : ICustomGameConfig, IJackpotConfig, ISlotSwitcherConfig
    {
        /// <summary>
        /// FreeSpins start delay
        /// </summary>
        int FreeSpinsStartDelay { get; }
        /// <summary>
        /// Delay for respin counter update
        /// </summary>
        int RespinCounterUpdateDelay { get; }
    }
}
