/*
 * Random feature panel built over a feature queue. Initialize sets it up from a list of features,
 * TriggerAsync returns the holder for a triggered feature, RefillAsync and ShiftAsync bring
 * features in, and Release takes a holder.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Components.RandomFeature.Holder;

namespace TelmeRia.Slot.Components.RandomFeature.Panel
{
   internal interface IRandomFeaturePanel<TFeatureItem> where TFeatureItem : IRandomFeatureItem
   {
      IRandomFeatureQueue<TFeatureItem> FeatureQueue { get; }
      /// <summary>
      /// TriggerAsync and RefillAsync accept a cancellation token, while ShiftAsync does not.
      /// </summary>
      Task<IRandomFeatureHolder<TFeatureItem>> TriggerAsync(RandomFeatureTriggerInfo<TFeatureItem> info, CancellationToken token);
      
      Task RefillAsync(IList<TFeatureItem> features, CancellationToken token);
      Task ShiftAsync(IList<TFeatureItem> incomingItems);
      void Initialize(IList<TFeatureItem> features);

      void Release(IRandomFeatureHolder<TFeatureItem> holder);
   }
}
