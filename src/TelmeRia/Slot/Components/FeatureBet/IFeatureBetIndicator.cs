/*
 * Feature bet indicator with a button-pressed event, an enabled flag, and a view update from a
 * feature bet id and value.
 */
using System;

namespace TelmeRia.Slot.Components.FeatureBet
{
   public interface IFeatureBetIndicator
   {
      event Action ButtonPressed;

      bool IsEnabled { get; set; }

      void UpdateView(int featureBetId, long featureBetValue);
   }
}
