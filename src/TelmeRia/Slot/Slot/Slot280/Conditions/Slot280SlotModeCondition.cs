using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;

namespace TelmeRia.Slot.Slot.Slot280.Conditions
{
    /// <summary>
    /// Holds while the mode holder's current mode is the given one; the responses are not read.
    /// </summary>
    internal class Slot280SlotModeCondition : IResponseCondition<SpinResponse>
    {
        private readonly Slot280GameMode _mode;
        private readonly ISlot280SlotModeHolder _modeHolder;

        public Slot280SlotModeCondition(Slot280GameMode mode, ISlot280SlotModeHolder modeHolder)
        {
            _mode = mode;
            _modeHolder = modeHolder;
        }

        public bool IsSatisfied(SpinResponse current, SpinResponse previous) => _modeHolder.CurrentMode == _mode;
    }
}
