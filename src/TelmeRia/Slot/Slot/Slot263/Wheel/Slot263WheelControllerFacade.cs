/*
 * Builds two wheel controllers over one shared sector list: a common one from the Slot263 state
 * builder and an instant one from InstantWheelStateBuilder. SetInstantMode swaps WheelController
 * between them, and the facade starts in common mode. Both controllers forward angle changes to
 * OnAngleChanged, but only the common one is wired to the sector-change sound handler, so instant
 * spins play no sector sound. Sectors come from the sector config in order, and their labels are
 * written through the scene controller while they are built.
 */
using TelmeRia.Shared.Slot.Wheel.Facade.Sound;
using TelmeRia.Shared.Slot.Wheel.WheelStates;
using TelmeRia.Shared.Slot.Wheel.WheelStates.Builder;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.SectorContent;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Models;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public class Slot263WheelControllerFacade : WheelControllerFacadeBase
    {
        private readonly ISlot263WheelController _controller;
        private readonly IList<Slot263WheelSector> _sectorConfig;
        private readonly Slot263WheelConfig _wheelConfig;

        /// <summary>
        /// Set by CreateStates from the state builder, so it stays null until Initialize has run.
        /// </summary>
        public InfinityRotationState IdleState;
        private IWheelController _commonController;
        private IWheelController _instantController;

        public Slot263WheelControllerFacade(ISlot263WheelController controller,
            IFramePulse framePulse,
            SectorChangedSoundHandler handler,
            Slot263WheelConfig wheelConfig, IList<Slot263WheelSector> sectorConfig) : base(framePulse, handler, 0)
        {
            _controller = controller;
            _wheelConfig = wheelConfig;
            _sectorConfig = sectorConfig;
        }

        public override void Initialize()
        {
            var sectors = CreateSectors();
            _commonController = CreateController(sectors, CreateStates());
            _instantController = CreateController(sectors, CreateInstantStates());
            WheelTransform = GetWheelTransform();
            SetInstantMode(false);
            _commonController.AngleChanged += OnAngleChanged;
            _commonController.SectorChanged += SectorChangedSoundHandler.HandleSectorChanged;
            _instantController.AngleChanged += OnAngleChanged;
        }

        public void SetInstantMode(bool isEnable)
        {
            WheelController = isEnable ? _instantController : _commonController;
        }

        protected override TransformModel GetWheelTransform() => _controller.Scene.GetTransformModel();

        protected override IReadOnlyList<IWheelSector> CreateSectors()
        {
            var sectorBuilder = new RightCellWheelSectorBuilder();
            // Builds one content object per distinct Value, so sectors with equal values share it:
            // values 2, 5, 2 give two contents, with sectors 0 and 2 sharing one.
            var sectorContentDictionary = _sectorConfig.GroupBy(i => i.Value).ToDictionary(k => k.Key, v => new WheelSectorContent(v.Key, 0L));

            _controller.CreateSectors(_sectorConfig);

            foreach (var prize in _sectorConfig)
            {
                // Every sector gets weight 1f, so all sectors are the same size and follow config
                // order.
                sectorBuilder.AddSector(1f, sectorContentDictionary[prize.Value]);
            }

            return sectorBuilder.Build();
        }

        protected override IReadOnlyList<IWheelState> CreateStates()
        {
            var stateBuilder = new Slot263WheelStateBuilder();
            var states = stateBuilder.Build(_wheelConfig);
            IdleState = stateBuilder.IdleState;
            return states;
        }

        private IReadOnlyList<IWheelState> CreateInstantStates()
        {
            return new InstantWheelStateBuilder().Build(_wheelConfig);
        }

        protected override ISectorDetector CreateSectorDetector() => new RightDirectionSectorDetector();

        private IWheelController CreateController(IReadOnlyList<IWheelSector> sectors, IReadOnlyList<IWheelState> states)
        {
            // Each controller gets its own new sector detector.
            return new WheelController(FramePulse, sectors, states, CreateSectorDetector(), 0);
        }
    }
}
