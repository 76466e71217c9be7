/*
 * Animates a programmatic scroll from one point to another. Begin loads one reusable interpolation
 * action with start and end values and hooks OnUpdate to the frame pulse. Each frame steps the
 * action, and its ValueChange feeds OnChangePosition. When a step reports completion, Cancel
 * detaches the handler and signals OnScrollFinished.
 */
using System;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene;
using Monosyne.Utils;
using Monosyne.Utils.Tweeners;

namespace ZALVETIA.Common.UI.UserInterface.Palace.Behaviors
{
    public class PalaceScrollToBehavior : ScrollToBehavior, IDisposable
    {
        private readonly IFramePulse _framePulse;

        private const int DefaultScrollDuration = 500;

        private readonly InterpolateIntervalAction<Vector2D> _action;

        /// <summary>
        /// Uses linear vector interpolation with quadratic ease-out timing over 500 ms, unless
        /// ScrollToDuration changes the duration.
        /// </summary>
        public PalaceScrollToBehavior(IFramePulse framePulse)
        {
            _framePulse = framePulse;
            _action = new InterpolateIntervalAction<Vector2D>();

            _action.InterpolateFunction = Vector2D.LinearInterpolationDelegate;
            _action.TimeFunction = Quad.EaseOutOnUnitIntervalDelegate;
            _action.DurationInMilliseconds = DefaultScrollDuration;
            _action.ValueChange += OnChangePosition;
        }

        public int ScrollToDuration
        {
            set
            {
                _action.DurationInMilliseconds = value;
            }
        }

        public override void Begin(Vector2D position, Vector2D offset)
        {
            // Removing the handler first stops a restarted scroll from being ticked twice per
            // frame.
            _framePulse.FramePulsate -= OnUpdate;

            _action.StartValue = position;
            _action.EndValue = offset;

            _action.Begin();

            _framePulse.FramePulsate += OnUpdate;
        }

        public override void Cancel()
        {
            _framePulse.FramePulsate -= OnUpdate;
            base.OnScrollFinished();
        }

        public void Dispose()
        {
            _action.ValueChange -= OnChangePosition;

            // Cancel also reports the scroll as finished through OnScrollFinished.
            Cancel();
        }
        
        private void OnUpdate(float time)
        {
            var result = _action.Step(time);

            // A true result means the action has reached its end value.
            if (result)
            {
                Cancel();
            }
        }
    }
}
