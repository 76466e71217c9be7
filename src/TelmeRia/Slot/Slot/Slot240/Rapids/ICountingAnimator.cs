/*
 * Counts toward a final value through a setter callback, tuned by counting delta, minimum value to
 * count and time, with start and stop control.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot240.Rapids {
    public interface ICountingAnimator {
        Double CountingDelta { get; set; }
        Double MinValueToCount { get; set; }
        Int32 CoutingTime { get; set; }
        void SetParams(Double finalValue, Action<Double> valueSetter);
        void SetBetParams(Double finalValue, Action<Double> valueSetter);
        void StartCounting();
        void StopCounting();
    }
}
