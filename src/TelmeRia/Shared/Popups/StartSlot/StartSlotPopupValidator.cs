/*
 * Allows the start-slot popup only for responses that are neither bonus nor scatter.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Popups.StartSlot
{
    public class StartSlotPopupValidator : IStartSlotPopupValidator
    {
        public bool IsEnable(SpinResponse current) => !current.IsBonus && !current.IsScatter;
    }
}
