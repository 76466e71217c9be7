/*
 * Builds one LinearMovingSystem from the given frame pulse, direction helper and parameters,
 * passes Start, Stop and Cancel straight to it, and re-raises each sector change the system
 * reports as this class's own event.
 */
using System;
using System.Threading;
using TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel
{
    /// <summary>
    /// Thin facade over the moving system that re-exposes its sector change event.
    /// </summary>
    public class LinearWheelController
    {
        public event Action<int> SectorChanged;

        private readonly LinearMovingSystem _system;

        public LinearWheelController(IFramePulse pulse, IDirectionHelper helper, IWheelOfFortuneParameters parameters)
        {
            _system = new LinearMovingSystem(pulse, helper, parameters);
            // The lambda reads SectorChanged when it fires, so handlers added to this class after
            // construction still get every later change.
            _system.SectorChanged += sector => SectorChanged?.Invoke(sector);
        }

        public void Start()
        {
            _system.Start();
        }

        public void Stop(int sector, SemaphoreSlim trigger)
        {
            _system.Stop(sector, trigger);
        }

        public void Cancel()
        {
            _system.Cancel();
        }
    }
}
