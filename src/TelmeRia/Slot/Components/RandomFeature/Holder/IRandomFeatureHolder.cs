/*
 * Holds one random feature item on a control node; ChangeFeature swaps it directly, while
 * ChangeFeatureAndWait returns an interval action for the change.
 */
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.RandomFeature.Holder
{
   internal interface IRandomFeatureHolder<TFeatureItem> where TFeatureItem : IRandomFeatureItem
   {
      ControlNode SceneObject { get; }

      TFeatureItem Feature { get; }

      AbstractIntervalAction ChangeFeatureAndWait(TFeatureItem feature);

      void ChangeFeature(TFeatureItem feature);
   }
}
