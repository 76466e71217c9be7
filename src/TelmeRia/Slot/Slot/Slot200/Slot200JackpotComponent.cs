/*
 * Turns off the inherited free spins button setup and free spins start handling, and always counts
 * jackpots with doNotCount set to true.
 */
#nullable disable
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot125.Jackpot;
using TelmeRia.Slot.SlotCommon.Slot125.Config;

namespace TelmeRia.Slot.Slot.Slot200
{
  internal class Slot200JackpotComponent : Slot125JackpotComponent
  {
    public Slot200JackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig)
      : base(jackpotProgressiveIds, slotConfig)
    { }

    protected override void InitializeFreeSpinsButtons()
    {
    }

    protected override void OnFreeSpinsStarted(int count)
    {
    }

    /// <summary>
    /// The caller's doNotCount value is ignored; true is always passed to the base method.
    /// </summary>
    protected override void StartJackpotsAnimations(bool doNotCount = false)
    {
      base.StartJackpotsAnimations(doNotCount: true);
    }
  }
}
