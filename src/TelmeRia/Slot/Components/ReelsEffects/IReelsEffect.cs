/*
 * Provides a reels effect as a single interval action.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Components.ReelsEffects
{
   internal interface IReelsEffect
   {
      AbstractIntervalAction GetEffectAction();
   }
}
