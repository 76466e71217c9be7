/*
 * Defines a move of a queue position from a source index to a target index. It also defines a base
 * random feature component that keeps its feature type and whose trigger completes at once, and an
 * adapter that gives any slot component a feature type and passes triggering on to it.
 */
using System.Threading.Tasks;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.RandomFeature
{
    public struct QueuePositionMove
    {
        public readonly int Source;
        public readonly int Target;

        public QueuePositionMove(int source, int target)
        {
            Source = source;
            Target = target;
        }
    }

    public abstract class RandomFeatureComponentBase : SlotComponent, IRandomFeatureItem
    {
        protected RandomFeatureComponentBase(RandomFeatureType featureType)
        {
            FeatureType = featureType;
        }

        public RandomFeatureType FeatureType { get; }

        public virtual Task TriggerAsync()
        {
            return Task.FromResult(0);
        }
    }

    public class RandomFeatureAdapterComponent : RandomFeatureComponentBase
    {
        private readonly SlotComponent _component;

        public RandomFeatureAdapterComponent(RandomFeatureType featureType, SlotComponent component) : base(featureType)
        {
            _component = component;
        }

        public override Task TriggerAsync()
        {
            // An already completed task is returned when the wrapped component is not an
            // IRandomFeatureItem or its trigger returns null.
            return (_component as IRandomFeatureItem)?.TriggerAsync() ?? Task.FromResult(0);
        }
    }
}
