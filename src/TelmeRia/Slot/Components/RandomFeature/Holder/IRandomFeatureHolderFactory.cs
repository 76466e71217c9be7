/*
 * Creates a feature holder that binds a given control node to a feature item.
 */
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.RandomFeature.Holder
{
   internal interface IRandomFeatureHolderFactory<TFeatureItem> where TFeatureItem : IRandomFeatureItem
   {
      IRandomFeatureHolder<TFeatureItem> Create(ControlNode sceneObject, TFeatureItem item);
   }
}
