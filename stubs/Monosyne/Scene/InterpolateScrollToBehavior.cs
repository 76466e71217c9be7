// Stand-in for the engine's Monosyne.Scene.InterpolateScrollToBehavior: goes to the asked offset in a straight
// line over the action's duration, a step each frame.
using Monosyne.Actions.Interval;

namespace Monosyne.Scene
{
    public class InterpolateScrollToBehavior : ScrollToBehavior
    {
        private const int DefaultDuration = 300;

        private readonly IFramePulse _framePulse;

        public InterpolateScrollToBehavior(IFramePulse framePulse)
        {
            _framePulse = framePulse;
            Action = new InterpolateIntervalAction<Vector2D>
            {
                InterpolateFunction = Vector2D.LinearInterpolationDelegate,
                DurationInMilliseconds = DefaultDuration
            };
            Action.ValueChange += OnChangePosition;
        }

        public InterpolateIntervalAction<Vector2D> Action { get; }

        public override void Begin(Vector2D position, Vector2D offset)
        {
            _framePulse.FramePulsate -= OnFrame;
            Action.StartValue = position;
            Action.EndValue = offset;
            Action.Begin();
            if (Action.DurationInMilliseconds <= 0)
            {
                OnFrame(0);
                return;
            }
            _framePulse.FramePulsate += OnFrame;
        }

        public override void Cancel()
        {
            _framePulse.FramePulsate -= OnFrame;
            OnScrollFinished();
        }

        private void OnFrame(float elapsedMilliseconds)
        {
            if (Action.Step(elapsedMilliseconds)) Cancel();
        }
    }
}
