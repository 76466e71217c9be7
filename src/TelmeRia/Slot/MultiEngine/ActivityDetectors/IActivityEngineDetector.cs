/*
 * Decides engine activity from view reels and the current response; the previous response is
 * optional and defaults to null.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.MultiEngine.ActivityDetectors
{
   public interface IActivityEngineDetector
   {
      bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous = null);
   }
}
