using System;
using System.Threading.Tasks;
using Monosyne;

namespace TelmeRia.Minigame.Common
{
    /// <summary>
    /// Spins a wheel with the frame pulse: Start speeds it up to maxVelocity (turns a second) over
    /// the given milliseconds, StopAsync brakes it evenly to rest with the sector under the lug.
    /// The lug sits lugOffsetAngle degrees from the wheel's zero, and sector n rests under it at
    /// angle lugOffsetAngle - n * 360 / sectorsCount. The lug itself is not moved (callers pass none).
    /// </summary>
    public class RotationController : IDisposable
    {
        private readonly IRotateable _wheel;
        private readonly int _sectorsCount;
        private readonly float _lugOffsetAngle;
        private readonly IFramePulse _framePulse;
        /// <summary>Degrees a millisecond.</summary>
        private readonly float _maxVelocity;

        private float _velocity;
        private float _acceleration;
        private float _deceleration;
        private float _brakingLeft;
        private bool _braking;
        private float _target;
        private TaskCompletionSource<bool> _stopped;

        /// <summary>
        /// Raised when braking begins, with the milliseconds until the wheel rests.
        /// </summary>
        public event Action<float> Stopping;

        public RotationController(IRotateable wheel, IRotateable lug, int sectorsCount, float lugOffsetAngle,
            IFramePulse framePulse, float maxVelocity)
        {
            _wheel = wheel;
            _sectorsCount = sectorsCount;
            _lugOffsetAngle = lugOffsetAngle;
            _framePulse = framePulse;
            _maxVelocity = maxVelocity * 360 / 1000;
        }

        public void Start(float accelerationTime)
        {
            _acceleration = _maxVelocity / accelerationTime;
            _framePulse.FramePulsate += Update;
        }

        /// <summary>
        /// Brakes so that the wheel rests on the sector after at least one more whole turn, plus
        /// extraTurns turns; the task ends when it rests. A wheel that does not turn is set there at once.
        /// </summary>
        public Task StopAsync(int sector, int extraTurns = 0)
        {
            _stopped = new TaskCompletionSource<bool>();
            _target = SectorAngle(sector);
            if (_velocity <= 0)
            {
                SetStoppedSector(sector);
                Stopping?.Invoke(0);
                Finish();
                return _stopped.Task;
            }

            _brakingLeft = Normalize(_target - _wheel.Angle) + 360 * (1 + extraTurns);
            _deceleration = _velocity * _velocity / (2 * _brakingLeft);
            _braking = true;
            Stopping?.Invoke(2 * _brakingLeft / _velocity);
            return _stopped.Task;
        }

        /// <summary>
        /// Moves the wheel by the elapsed milliseconds.
        /// </summary>
        public void Update(float elapsedTime)
        {
            if (!_braking)
            {
                _velocity = Math.Min(_velocity + _acceleration * elapsedTime, _maxVelocity);
                _wheel.Angle = Normalize(_wheel.Angle + _velocity * elapsedTime);
                return;
            }

            var velocity = Math.Max(_velocity - _deceleration * elapsedTime, 0);
            var step = (_velocity + velocity) / 2 * elapsedTime;
            _velocity = velocity;
            if (step >= _brakingLeft || velocity <= 0)
            {
                _wheel.Angle = _target;
                Finish();
                return;
            }

            _brakingLeft -= step;
            _wheel.Angle = Normalize(_wheel.Angle + step);
        }

        /// <summary>
        /// Puts the wheel at rest on the sector without turning it (a restored round).
        /// </summary>
        public void SetStoppedSector(int sector)
        {
            _wheel.Angle = SectorAngle(sector);
        }

        public void Dispose()
        {
            _framePulse.FramePulsate -= Update;
        }

        private void Finish()
        {
            _braking = false;
            _velocity = 0;
            _framePulse.FramePulsate -= Update;
            _stopped.TrySetResult(true);
        }

        private float SectorAngle(int sector)
        {
            return Normalize(_lugOffsetAngle - sector * 360f / _sectorsCount);
        }

        private static float Normalize(float angle)
        {
            return (angle % 360 + 360) % 360;
        }
    }
}
