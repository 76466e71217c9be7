/*
 * Shows progress per egg color, set directly or updated through an awaitable call, with dimming,
 * undimming and clearing.
 */
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot218.DataProvider;

namespace TelmeRia.Slot.Slot.Slot218.Progressive {
    public interface ISlot218ProgressiveAnimator {
        void SetProgress(ColoredEggsEnum egg, int value);
        Task UpdateProgressAsync(ColoredEggsEnum egg, int value);
        void DimProgress();
        void UnDimProgress();
        void Clear();
    }
}
