/*
 * Decides from the current SpinResponse whether the start-slot popup is enabled.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Popups.StartSlot
{
    public interface IStartSlotPopupValidator
    {
        bool IsEnable(SpinResponse current);
    }
}
