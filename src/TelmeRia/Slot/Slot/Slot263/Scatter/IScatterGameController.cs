/*
 * Plays the scatter game and resolves to a wheel of fortune result.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot263.Scatter
{
    public interface IScatterGameController
    {
        Task<WheelOfFortuneResult> PlayAsync();
    }
}
