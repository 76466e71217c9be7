/*
 * Engine activity detector that also tells, from current and previous responses, whether a spin is
 * the first or last free spin.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins
{
   public interface IActivityFreeSpinsDetector : IActivityEngineDetector
   {
      bool IsFirstFreeSpin(SpinResponse current, SpinResponse previous);

      bool IsLastFreeSpin(SpinResponse current, SpinResponse previous);
   }
}
