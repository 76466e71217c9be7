/*
 * Contract for preloading multiplier fly objects and for building the regular, free spins and
 * reset multiplier animations as interval actions.
 */
using Monosyne.Actions.Interval;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot262.ReelMultiplier
{
    internal partial interface ISlot262ReelMultiplierController
    {
        Task LoadRegularMultipliersObjectsAsync(int count);
        AbstractIntervalAction GetRegularMultiplierAnimation();
        AbstractIntervalAction GetFreeSpinsMultiplierAnimation(bool isLastFreeSpin);
        AbstractIntervalAction GetMultiplierResetAnimation();
    }
}
