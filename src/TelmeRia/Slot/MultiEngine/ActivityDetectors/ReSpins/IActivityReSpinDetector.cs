/*
 * Activity detector that also tells, from current and previous responses, whether a spin is the
 * first or last respin.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins
{
   public interface IActivityReSpinDetector : IActivityEngineDetector
   {
      bool IsFirstReSpin(SpinResponse current, SpinResponse previous);

      bool IsLastReSpin(SpinResponse current, SpinResponse previous);
   }
}
