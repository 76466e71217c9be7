/*
 * Base for concrete wheels. Subclasses supply the sectors, states, sector detector and the wheel's
 * transform, and Initialize builds a WheelController from them. Every IWheelController member is
 * forwarded to that controller. The facade itself turns angle changes into the transform's
 * rotation and passes sector changes to the sound handler. Initialize must run before any
 * forwarded member or event is used, because they all dereference WheelController.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Models;

namespace TelmeRia.Slot.Wheel
{
    public abstract class WheelControllerFacadeBase : IWheelController, IDisposable
    {
        /// <summary>
        /// Passed through to the WheelController so the wheel starts on that sector.
        /// </summary>
        private readonly int _startSectorIndex;

        protected readonly IFramePulse FramePulse;

        protected readonly IWheelSectorChangedSoundHandler SectorChangedSoundHandler;

        protected TransformModel WheelTransform;

        protected IWheelController WheelController;

        protected abstract TransformModel GetWheelTransform();

        protected abstract IReadOnlyList<IWheelSector> CreateSectors();

        protected abstract IReadOnlyList<IWheelState> CreateStates();

        protected abstract ISectorDetector CreateSectorDetector();

        protected WheelControllerFacadeBase(IFramePulse framePulse, IWheelSectorChangedSoundHandler sectorChangedSoundHandler, int startSectorIndex = 0)
        {
            FramePulse = framePulse;
            SectorChangedSoundHandler = sectorChangedSoundHandler;
            _startSectorIndex = startSectorIndex;
        }

        /// <summary>
        /// The controller is built before the transform is fetched, and the handlers are attached
        /// last. The start angle that the controller raises while it is being constructed comes
        /// before these handlers attach, so it does not reach the transform.
        /// </summary>
        public virtual void Initialize()
        {
            var sectors = CreateSectors();
            var states = CreateStates();
            var sectorDetector = CreateSectorDetector();

            WheelController = new WheelController(FramePulse, sectors, states, sectorDetector, _startSectorIndex);

            WheelTransform = GetWheelTransform();

            WheelController.AngleChanged += OnAngleChanged;
            WheelController.SectorChanged += SectorChangedSoundHandler.HandleSectorChanged;
        }

        /// <summary>
        /// Sets the transform's angle to each angle the controller reports.
        /// </summary>
        protected void OnAngleChanged(float angle)
        {
            WheelTransform.Angle = angle;
        }

        /// <summary>
        /// Does nothing before Initialize. Afterwards it detaches only the facade's own two
        /// handlers; the controller itself is not disposed here.
        /// </summary>
        public virtual void Dispose()
        {
            if (WheelController == null) return;

            WheelController.AngleChanged -= OnAngleChanged;
            WheelController.SectorChanged -= SectorChangedSoundHandler.HandleSectorChanged;
        }

        /// <summary>
        /// Handlers are added straight to the inner controller, so subscribing before Initialize
        /// throws a NullReferenceException.
        /// </summary>
        public event Action<IWheelSector> WheelStopped
        {
            add { WheelController.WheelStopped += value; }
            remove { WheelController.WheelStopped -= value; }
        }

        public event Action<IWheelState> StateChanged
        {
            add { WheelController.StateChanged += value; }
            remove { WheelController.StateChanged -= value; }
        }

        public event Action<IWheelSector> SectorChanged
        {
            add { WheelController.SectorChanged += value; }
            remove { WheelController.SectorChanged -= value; }
        }

        public event Action<float> AngleChanged
        {
            add { WheelController.AngleChanged += value; }
            remove { WheelController.AngleChanged -= value; }
        }

        /// <summary>
        /// These properties read the controller's values each time they are accessed, not a stored
        /// copy.
        /// </summary>
        public IReadOnlyList<IWheelSector> Sectors => WheelController.Sectors;

        public IReadOnlyList<IWheelState> States => WheelController.States;

        public ISectorDetector SectorDetector => WheelController.SectorDetector;

        public float CurrentAngle => WheelController.CurrentAngle;

        public IWheelSector CurrentSector => WheelController.CurrentSector;

        public IWheelSector StopSector => WheelController.StopSector;

        public IWheelState CurrentState => WheelController.CurrentState;

        /// <summary>
        /// The wheel runs until the controller reaches its last state; await WaitStopAsync for the
        /// stop sector.
        /// </summary>
        public void Start(IWheelSector stopSector)
        {
            WheelController.Start(stopSector);
        }

        public Task<IWheelSector> WaitStopAsync()
        {
            return WheelController.WaitStopAsync();
        }
    }
}
