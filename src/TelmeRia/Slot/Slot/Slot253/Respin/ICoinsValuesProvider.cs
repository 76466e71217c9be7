/*
 * Maps an icon id to its coin value as a double.
 */
namespace TelmeRia.Slot.Slot.Slot253.Respin
{
    public interface ICoinsValuesProvider
    {
        double GetValue(int iconId);
    }
}
