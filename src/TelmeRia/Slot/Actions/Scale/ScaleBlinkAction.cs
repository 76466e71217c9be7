using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;

namespace TelmeRia.Slot.Actions.Scale
{
    /// <summary>
    /// Pulses an object's scale: over the duration (milliseconds) the object grows by scaleDelta and
    /// shrinks back iterations times, resting at the grown scale for freezeCoef of each pulse. The
    /// object ends at the scale it had when the action began.
    /// </summary>
    public class ScaleBlinkAction : AbstractIntervalAction
    {
        private readonly GameComponent _objectToScale;
        private readonly float _scaleDelta;
        private readonly float _freezeCoef;
        private readonly int _iterations;
        private Vector2D _startScale;
        private bool _scaling;

        public ScaleBlinkAction(GameComponent objectToScale, float scaleDelta, float freezeCoef, float duration, int iterations)
        {
            _objectToScale = objectToScale;
            _scaleDelta = scaleDelta;
            _freezeCoef = freezeCoef;
            _iterations = iterations;
            DurationInMilliseconds = duration;
        }

        public override void Begin()
        {
            var transform = _objectToScale?.GetTransformModel();
            if (transform != null)
            {
                _startScale = transform.Scale;
                _scaling = true;
            }
            base.Begin();
        }

        protected override bool Update(float elapsedTime, float lastUpdateTime)
        {
            var done = elapsedTime >= DurationInMilliseconds || _iterations <= 0;
            SetScale(done ? 1f : 1f + _scaleDelta * GetPulse(elapsedTime));
            return done;
        }

        protected override void OnEnd()
        {
            SetScale(1f);
            _scaling = false;
            base.OnEnd();
        }

        /// <summary>
        /// How far into the grown scale the pulse is at this time: rising from 0 to 1, resting at 1
        /// for freezeCoef of the pulse, then falling back to 0.
        /// </summary>
        private float GetPulse(float elapsedTime)
        {
            var pulseLength = DurationInMilliseconds / _iterations;
            var t = elapsedTime % pulseLength / pulseLength;
            var edge = (1f - _freezeCoef) / 2f;
            if (edge <= 0f)
            {
                return 1f;
            }
            if (t < edge)
            {
                return t / edge;
            }
            return t > 1f - edge ? (1f - t) / edge : 1f;
        }

        private void SetScale(float factor)
        {
            if (_scaling)
            {
                _objectToScale.GetTransformModel().Scale = _startScale * factor;
            }
        }
    }
}
