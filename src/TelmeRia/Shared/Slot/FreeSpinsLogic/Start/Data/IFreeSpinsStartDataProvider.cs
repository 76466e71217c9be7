/*
 * Supplies the FreeSpinStartDto describing a free-spins start.
 */
namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data
{
    public interface IFreeSpinsStartDataProvider
    {
        FreeSpinStartDto GetData();
    }
}
