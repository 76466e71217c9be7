/*
 * A random feature with its type and an asynchronous trigger.
 */
using System.Threading.Tasks;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.RandomFeature
{
   public interface IRandomFeatureItem
   {
      RandomFeatureType FeatureType { get; }

      Task TriggerAsync();
   }
}
