/*
 * Configures the wheel base class for this slot: one sector per configured jackpot sector, default
 * states built from config, and a right-direction sector detector. The wheel transform is supplied
 * from outside through a property. Start maps a jackpot id and multiplier pair to the sector the
 * wheel should land on.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.SectorContent;
using TelmeRia.Slot.Wheel.WheelStates.Builder;
using Monosyne.Models;

namespace TelmeRia.Slot.Slot.Slot288.Wheel
{
    public class Slot288WheelControllerFacade : WheelControllerFacadeBase
    {
        private const int DefaultSectorCount = 1;

        private readonly Slot288WheelConfig _wheelConfig;

        public Slot288WheelControllerFacade(Monosyne.IFramePulse framePulse, Slot288WheelConfig wheelConfig,
            IWheelSectorChangedSoundHandler sectorChangedSoundHandler,
            int startSectorIndex = 0)
            : base(framePulse, sectorChangedSoundHandler, startSectorIndex)
        {
            _wheelConfig = wheelConfig;
        }

        public TransformModel WheelTransformModel { get; set; }

        public void Start(int jackpotId, int multiplierId)
        {
            // Finds the config entry for the pair, then the first sector whose content type equals
            // that entry's SectorIndex. First throws if either lookup has no match, so every
            // possible pair must be in config.
            base.Start(Sectors
                .First(i => i.Content.ContentType == _wheelConfig.JackpotWheelSectors
                                .First(s => s.JackpotId == jackpotId && s.MultiplierId == multiplierId).SectorIndex));
        }

        protected override TransformModel GetWheelTransform()
        {
            return WheelTransformModel;
        }

        protected override IReadOnlyList<IWheelSector> CreateSectors()
        {
            var sectors = new RightCellWheelSectorBuilder();

            // ToDictionary throws on a duplicate SectorIndex in config. Keying by index gives each
            // added sector content built from its own index, which Start later matches against.
            var infos = _wheelConfig.JackpotWheelSectors.ToDictionary(i => i.SectorIndex,
                i => new WheelSectorContent(i.SectorIndex, 0));
            
            foreach (var jackpotWheelSector in _wheelConfig.JackpotWheelSectors)
            {
                // Sectors are added in config order, each with DefaultSectorCount as its count.
                sectors.AddSector(DefaultSectorCount, infos[jackpotWheelSector.SectorIndex]);
            }

            return sectors.Build();
        }

        protected override IReadOnlyList<IWheelState> CreateStates()
        {
            return new DefaultWheelStateBuilder<Slot288WheelConfig>()
                .Build(_wheelConfig);
        }

        protected override ISectorDetector CreateSectorDetector()
        {
            return new RightDirectionSectorDetector();
        }
    }
}
