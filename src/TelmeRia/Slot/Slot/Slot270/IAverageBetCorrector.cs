/*
 * Sets the average bet id manually from a mode id or from the current mode.
 */
namespace TelmeRia.Slot.Slot.Slot270
{
    public interface IAverageBetCorrector
    {
        void ManuallySetAverageBetId(int modeId);
        void SetAverageBetFromCurrentModeId();
    }
}
