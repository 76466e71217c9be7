/*
 * Processes the current and previous spin responses and reports a delay per reel of an engine,
 * plus a slot stop delay.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Components.LandingAnimator
{
   public interface ILandingAnimator
   {
      void ProcessResponse(SpinResponse current, SpinResponse previous);

      int GetDelayForReel(int engineIndex, int reelIndex);

      int GetSlotStopDelay();
   }
}
