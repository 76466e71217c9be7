using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Models;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;

namespace Slots.Common.Utils.AnimatePropertyActions
{
    /// <summary>
    /// Animates one property of an object's transform (a V2 scene object or a V3 node) from a start value to an
    /// end value over a duration, writing each value into the transform as it goes.
    /// </summary>
    public abstract class AnimatePropertyAction<T> : InterpolateIntervalAction<T>
    {
        protected AnimatePropertyAction(GameComponent target, float durationInMilliseconds, T startValue, T endValue)
        {
            Target = (target as AbstractNode)?.TransformModel ?? ((SceneObject) target).TransformModel;
            DurationInMilliseconds = durationInMilliseconds;
            StartValue = startValue;
            EndValue = endValue;
            ValueChange += SetProperty;
        }

        protected TransformModel Target { get; }

        protected abstract void SetProperty(T value);
    }
}
