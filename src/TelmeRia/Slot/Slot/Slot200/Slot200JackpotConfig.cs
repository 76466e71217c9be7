/*
 * Fixed jackpot timing values: 250 for the shift duration and 100 for the counting delta.
 */
using TelmeRia.Slot.SlotCommon.Slot125.Config;

namespace TelmeRia.Slot.Slot.Slot200
{
  public class Slot200JackpotConfig : IJackpotConfig
  {
    public int JackpotShiftDuration { get; } = 250;
    public int JackpotCountingDelta { get; } = 100;
  }
}
