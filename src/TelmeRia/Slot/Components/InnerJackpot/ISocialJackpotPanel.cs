/*
 * Sets the panel's dimmed state from an integer predicate and a state string.
 */
using System;

namespace TelmeRia.Slot.Components.InnerJackpot
{
   public interface ISocialJackpotPanel
   {
      void SetSocialJackpotPanelDimmedState(Func<int, bool> func, string state);
   }
}
