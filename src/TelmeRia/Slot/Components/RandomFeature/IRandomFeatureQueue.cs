using System.Collections.Generic;
using TelmeRia.Slot.Components.RandomFeature.Holder;

namespace TelmeRia.Slot.Components.RandomFeature
{
   /// <summary>
   /// Ordered queue of feature holders shown on the random feature panel.
   /// </summary>
   internal interface IRandomFeatureQueue<TFeatureItem> where TFeatureItem : IRandomFeatureItem
   {
      /// <summary>
      /// Represent maximum visible features count 
      /// </summary>
      int MaxItemCount { get; }

      /// <summary>
      /// Index that indicates the beginin of trigger put
      /// </summary>
      int ItemsStartIndex { get; }

      /// <summary>
      /// Read-only view; change the queue only through Take, Compress and Enqueue.
      /// </summary>
      IReadOnlyList<IRandomFeatureHolder<TFeatureItem>> Items { get; }

      void Initialize(IEnumerable<IRandomFeatureHolder<TFeatureItem>> featureHolders);
      /// <summary>
      /// Takes the feature item for given queue position from queue and makes spaces,
      /// so when trigger response is received it's easy to find a trrigered item by object instance
      /// </summary>
      IRandomFeatureHolder<TFeatureItem> Take(int position);

      /// <summary>
      /// Moves holders into the gaps left by Take and returns each position move so the view can
      /// animate it.
      /// </summary>
      IList<QueuePositionMove> Compress();

      /// <summary>
      /// Adds a holder at the tail of the queue.
      /// </summary>
      void Enqueue(IRandomFeatureHolder<TFeatureItem> featureHolder);
   }
} 
