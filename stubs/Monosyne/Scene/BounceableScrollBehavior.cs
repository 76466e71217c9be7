// Stand-in for the engine's Monosyne.Scene.BounceableScrollBehavior: the content follows the finger, more and more
// slowly past its edges (by Resistance); let go, it glides on at the finger's last speed, slowing by Damping, until
// the speed falls under AccelEpsilon; then it springs back within its edges and the scroll is finished.
using System;

namespace Monosyne.Scene
{
    public class BounceableScrollBehavior : ScrollBehavior
    {
        private readonly IFramePulse _framePulse;
        private Vector2D _position;
        private Vector2D _velocity;
        private Vector2D _min;
        private bool _horizontal;
        private bool _vertical;

        public BounceableScrollBehavior(IFramePulse framePulse)
        {
            _framePulse = framePulse;
        }

        /// <summary>The speed, in units a second, under which a glide stops.</summary>
        public float AccelEpsilon { get; set; } = 10f;

        /// <summary>The share of its speed a glide loses each second.</summary>
        public float Damping { get; set; } = 4f;

        /// <summary>How much harder the content moves past its edges: a drag there moves it 1 / (1 + Resistance) as far.</summary>
        public float Resistance { get; set; } = 1f;

        public override void SetParams(in Size scrollSize, in Size contentSize)
        {
            _horizontal = contentSize.Width > scrollSize.Width;
            _vertical = contentSize.Height > scrollSize.Height;
            _min = new Vector2D(System.Math.Min(0, scrollSize.Width - contentSize.Width), System.Math.Min(0, scrollSize.Height - contentSize.Height));
        }

        public override void Down(Vector2D position)
        {
            _framePulse.FramePulsate -= OnFrame;
            _position = position;
            _velocity = Vector2D.Zero;
        }

        public override void Move(Vector2D position, float dx, float dy, float dt)
        {
            _position = position;
            var step = new Vector2D(_horizontal ? dx : 0, _vertical ? dy : 0);
            var next = _position + step;
            if (Clamp(next) != next) step = step / (1 + Resistance);
            _position += step;
            _velocity = dt > 0 ? step * (1000f / dt) : Vector2D.Zero;
            OnChangePosition(-_position);
        }

        public override void Up(Vector2D position, float dx, float dy, float dt)
        {
            _position = position;
            _framePulse.FramePulsate += OnFrame;
        }

        public override void Cancel()
        {
            _framePulse.FramePulsate -= OnFrame;
            _velocity = Vector2D.Zero;
        }

        private void OnFrame(float elapsedMilliseconds)
        {
            var seconds = elapsedMilliseconds / 1000f;
            _position += _velocity * seconds;
            _velocity *= System.Math.Max(0, 1 - Damping * seconds);
            if (System.Math.Sqrt(_velocity.X * _velocity.X + _velocity.Y * _velocity.Y) < AccelEpsilon)
            {
                _position = Clamp(_position);
                Cancel();
                OnChangePosition(-_position);
                OnScrollFinished();
                return;
            }
            OnChangePosition(-_position);
        }

        private Vector2D Clamp(Vector2D position)
        {
            return new Vector2D(System.Math.Min(0, System.Math.Max(_min.X, position.X)), System.Math.Min(0, System.Math.Max(_min.Y, position.Y)));
        }
    }
}
