/*
 * Declares a plain holder for an index, a start and a count. It also declares a multi-wheel
 * feature item that carries a feature type and value fixed at construction. Triggering that item
 * does nothing and returns an already completed task.
 */
using System.Threading.Tasks;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot205.Bugs
{
    public class IconPack
    {
        public int Index;
        public int Start;
        public int Count;
    }

    class Slot205MultiWheelFeatureItem : IMultiWheelFeatureItem
    {
        public RandomFeatureType FeatureType { get; }

        public int FeatureValue { get; }

        public Slot205MultiWheelFeatureItem(RandomFeatureType featureType, int featureValue)
        {
            FeatureType = featureType;
            FeatureValue = featureValue;
        }

        public Task TriggerAsync()
        {
            return Task.FromResult(0);
        }
    }
}
