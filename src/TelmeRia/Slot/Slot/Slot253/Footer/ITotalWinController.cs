/*
 * Single operation setting the total win to a given long value.
 */
namespace TelmeRia.Slot.Slot.Slot253.Footer
{
    public interface ITotalWinController
    {
        void SetTotalWin(long value);
    }
}
