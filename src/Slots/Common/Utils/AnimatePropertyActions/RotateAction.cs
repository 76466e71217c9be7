using Monosyne.Components;

namespace Slots.Common.Utils.AnimatePropertyActions
{
    /// <summary>
    /// Turns an object from one angle to another (in degrees), evenly over the duration.
    /// </summary>
    public class RotateAction : AnimatePropertyAction<float>
    {
        public RotateAction(GameComponent target, float durationInMilliseconds, float fromAngle, float toAngle)
            : base(target, durationInMilliseconds, fromAngle, toAngle)
        {
            InterpolateFunction = (from, to, amount) => from + (to - from) * amount;
        }

        protected override void SetProperty(float value)
        {
            Target.Angle = value;
        }
    }
}
