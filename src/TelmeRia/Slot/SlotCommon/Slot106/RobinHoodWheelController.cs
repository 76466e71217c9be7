/*
 * Spins a wheel component and brings it to rest on a chosen sector. Each frame, RotationSystem
 * moves the wheel through three phases measured in turns, where 1.0 is a full turn: an eased
 * acceleration of fixed length, constant rotation, and a quadratic deceleration that ends exactly
 * at the target. It then unhooks from the frame pulse and raises WheelStopped. The controller
 * turns sector numbers into fractional targets, adds its offset and re-raises both events. Start
 * must come before Stop, because Stop plans from the time already elapsed.
 */
using System;
using TelmeRia.Core.Missions.SergeantHill;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.SlotCommon.Slot106
{
    internal class RobinHoodWheelController : IWheelController, IDisposable
    {
        private readonly int _sectors;
        private readonly float _offset;

        private RotationSystem _system;

        public event Action<int> SectorChanged = a => { };
        public event Action WheelStopped = () => { };

        public RobinHoodWheelController(GameComponent wheel, int sectors, float offset = 0)
        {
            _sectors = sectors;
            // Degrees become a fraction of a turn: 450 gives 90/360 = 0.25, and negative offsets
            // stay negative.
            _offset = offset % 360 / 360; // nominal offset

            _system = GetRotationSystem(wheel, sectors);
            _system.SectorChanged += OnSectorChanged;
            _system.WheelStopped += OnWheelStopped;
        }

        private void OnSectorChanged(int sectorId)
        {
            SectorChanged(sectorId);
        }

        private void OnWheelStopped()
        {
            WheelStopped();
        }

        protected virtual RotationSystem GetRotationSystem(GameComponent wheel, int sectorCount)
        {
            return new RotationSystem(wheel, sectorCount);
        }

        public void Start(int acceleration, float frequency)
        {
            _system.Start(acceleration, frequency);
        }

        public void Stop(int sector, int deceleration, out int interval)
        {
            // Sector 3 of 8 with offset 0.25 aims at 3/8 + 0.25 = 0.625 turns. The returned
            // interval is the delay until braking, truncated, plus 1 and the whole deceleration
            // time.
            _system.Stop(deceleration, sector / (float)_sectors + _offset, out var delay);
            interval = (int) delay + 1 + deceleration;
        }

        public void Dispose()
        {
            _system.SectorChanged -= OnSectorChanged;
            _system.WheelStopped -= OnWheelStopped;
            _system.Dispose();
            _system = null;
        }
    }

    internal class RotationSystem
    {
        public event Action<int> SectorChanged = a => { };
        public event Action WheelStopped = () => { };

        private readonly float _offset;
        private readonly int _sectors;

        private int _current;

        private double _interval;
        private double _position;

        private double _acceleration;
        protected double _deceleration;

        /// <summary>
        /// Both phase ends start at double.MaxValue, so after Start the wheel keeps turning at full
        /// speed until Stop sets them.
        /// </summary>
        protected double _rotation = double.MaxValue;
        private double _braking = double.MaxValue;
        protected double _brakingStart ;

        private double _frequency;

        /// <summary>
        /// Linear braking from speed f to zero over time d covers 0.5·f·d, the same 0.5 used in
        /// Deceleration, so overriding one requires the other to match.
        /// </summary>
        protected virtual double BreakingLengthFactor => 0.5;


        protected double _target;

        private IFramePulse _pulser;
        private GameComponent _wheel;
        private MedianFilter _median;

        public RotationSystem(GameComponent wheel, int sectors)
        {
            _wheel = wheel;
            _pulser = wheel.GetFramePulse();
            _offset = wheel.GetTransformModel().Angle;
            _sectors = sectors;
            _median = new MedianFilter(8, 75);
        }

        public void Start(float acceleration, float frequency)
        {
            _acceleration = acceleration;
            _frequency = frequency / 1000;

            _pulser.FramePulsate += Update;
        }

        public virtual void Stop(float deceleration, float target, out float delay)
        {
            _target = target % 1;
            _deceleration = deceleration;
            
            // Braking is planned from the later of now and the end of acceleration. With
            // _frequency 0.001 and deceleration 2000, length is 1.0, so braking starts at target
            // 0.625 itself. From pos 0.5, constant rotation takes (0.625 + 1 - 0.5) % 1 / 0.001 =
            // 125 more units.
            var low = _interval > _acceleration ? _interval : _acceleration;
            var pos = Rotation(low) % 1;

            var length = BreakingLengthFactor * _frequency * _deceleration;
            _brakingStart = (_target + 1 - length % 1) % 1;

            var length2 = (_brakingStart + 1 - pos) % 1 / _frequency;
            _rotation = low + length2;
            _braking = _rotation + _deceleration;

            delay = Convert.ToSingle(low - _interval + length2);
        }

        private void Update(float elapsedTime)
        {
            // Phases are chosen by elapsed time alone. Once past _braking, the last position is
            // kept, the handler detaches and WheelStopped fires.
            if (_acceleration > 0 && _interval < _acceleration)
            {
                _position = PeriodicAcceleration(_interval);
            }
            else if (_interval < _rotation)
            {
                _position = Rotation(_interval);
            }
            else if (_interval < _braking)
            {
                _position = Deceleration(_interval);
            }
            else
            {
                _pulser.FramePulsate -= Update;
                WheelStopped();
            }

            _wheel.GetTransformModel().Angle = _offset + ToAngle(_position);

            // Frame times are median-filtered before they accumulate, so a single outlying frame
            // does not make the wheel jump.
            _median.AddValue(elapsedTime, out var filteredElapsedTime);
            _interval += filteredElapsedTime;

            // Convert.ToInt32 rounds to nearest, so each sector is centred on a multiple of
            // 1/_sectors. With 8 sectors, 0.95 turns gives 7.6, which rounds to 8 and wraps to 0.
            // The double modulo also brings negative positions into range.
            var sector = ((Convert.ToInt32(_sectors * (_position % 1)) % _sectors) + _sectors) % _sectors;
            if (sector != _current)
            {
                SectorChanged(sector);
            }

            _current = sector;
        }

        private double PeriodicAcceleration(double time)
        {
            // Gives 0 at time 0; the exponential factor nears 1 by the end of acceleration, where
            // the value almost equals Rotation's.
            return (1 - Math.Exp(-10 * time / _acceleration + 2.5)) * Acceleration(time);
        }

        private double Acceleration(double time)
        {
            return 0.5 * _frequency * Square(time) / _acceleration;
        }

        private double Rotation(double time)
        {
            return _frequency * (time - 0.5 * _acceleration);
        }

        protected virtual double Deceleration(double time)
        {
            // Equals _target at _braking and _target - 0.5·f·d when braking starts, which matches
            // the rotation position modulo a full turn.
            return _target - 0.5 * _frequency * Square(_braking - time) / _deceleration;
        }

        private static double Square(double x)
        {
            return x * x;
        }

        protected static float ToAngle(double x)
        {
            return 360 * Convert.ToSingle(x % 1);
        }

        public void Dispose()
        {
            _pulser.FramePulsate -= Update;
            _pulser = null;
            _wheel = null;
            _median = null;
        }
    }
}
