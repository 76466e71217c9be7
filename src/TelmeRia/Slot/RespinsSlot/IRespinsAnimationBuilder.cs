/*
 * Builds interval actions for respin transitions from the current spin response: recovery, respins
 * to making a request, request to stop at respin begin, stop to begin, request to stop during
 * respins, stop to respins, and stop to end.
 */
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.RespinsSlot
{
   internal interface IRespinsAnimationBuilder
   {
      AbstractIntervalAction RespinsRecoveryAnimation(SpinResponse current);
      AbstractIntervalAction RespinsToMakeRequestAnimation(SpinResponse current);
      AbstractIntervalAction MakeRequestToStopBeginRespinsAnimation(SpinResponse current);
      AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current);
      AbstractIntervalAction MakeRequestToStopRespinsAnimation(SpinResponse current);
      AbstractIntervalAction StopToRespinsAnimation(SpinResponse current);
      AbstractIntervalAction StopToEndRespinsAnimation(SpinResponse current);
   }
}
