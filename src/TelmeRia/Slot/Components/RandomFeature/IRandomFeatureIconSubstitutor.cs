/*
 * Builds an interval action substituting icons for a triggered random feature, from its trigger
 * info and the current spin result.
 */
using Monosyne.Actions.Interval;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.RandomFeature
{
   internal interface IRandomFeatureIconSubstitutor<TFeatureItem> where TFeatureItem : IRandomFeatureItem
   {
      AbstractIntervalAction GetSubstituteIconAction(RandomFeatureTriggerInfo<TFeatureItem> info, 
         SpinResult current);
   }
}
