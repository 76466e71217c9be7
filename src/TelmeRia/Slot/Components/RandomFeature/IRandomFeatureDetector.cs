/*
 * Reads a spin response and returns trigger info for the random features it detects.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Components.RandomFeature
{
   internal interface IRandomFeatureDetector<TFeauteItem> where TFeauteItem : IRandomFeatureItem
   {
      IList<RandomFeatureTriggerInfo<TFeauteItem>> DetectFeatures(SpinResponse response);
   }
}
