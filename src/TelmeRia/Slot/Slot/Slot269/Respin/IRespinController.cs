/*
 * Respin flow calls: start, restore, and end of a respin.
 */
namespace TelmeRia.Slot.Slot.Slot269.Respin
{
    public interface IRespinController
    {
        void StartRespins();
        void RestoreRespins();
        void EndRespin();
    }
}
