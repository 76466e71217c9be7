using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot119
{
    /// <summary>
    /// Random win sounds of the regular game; silent while free spins run, whose tracks and coin sounds
    /// the progressive's music switcher plays.
    /// </summary>
    internal class Slot119RandomSlotSoundsComponent : RandomSlotSoundsComponent
    {
        private readonly FreeSpinsActivityEngineDetector _freeSpinsDetector = new FreeSpinsActivityEngineDetector();

        protected override bool IsCanRun(SpinResult response)
        {
            var current = response.ToSpinResponse();
            return !_freeSpinsDetector.IsActive(current.ViewReels, current, PreviousResponse) && base.IsCanRun(response);
        }
    }
}
