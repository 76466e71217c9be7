/*
 * Drives the wheel for one prize. Start asks the selector for a result and writes its stop angle
 * into the adjust state and its duration into the finish rotation state. Only then does it hand
 * the stop sector to the base start. The states must be set first, because they are read while the
 * wheel turns. Sectors are built from the config entries in order, states come from
 * Slot221WheelStateBuilder, and sector detection uses the left direction.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.Wheel;
using TelmeRia.Slot.Slot.Slot221.Bonus;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.CustomConfig;
using TelmeRia.Slot.Wheel.SectorContent;
using TelmeRia.Slot.Wheel.WheelStates;
using Monosyne;
using Monosyne.Models;
using Monosyne.Scene.V3;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot221.Wheel
{
    public class Slot221WheelControllerFacade : WheelControllerFacadeBase
    {
        /// <summary>
        /// Index of the rotation state that receives the computed duration.
        /// </summary>
        public const int FinishRotationStateIndex = 3;

        private readonly Slot221WheelSectorSelector _sectorSelector;
        private readonly IList<Slot221BonusPrizeMessage> _prizeMessages;
        private readonly IList<double> _prizeValues;
        private readonly int _level;
        private readonly Slot221WheelConfig _config;
        private readonly AbstractNode _scene;
        private readonly IWheelNameConvention _nameConvention;
        
        /// <summary>
        /// Index of the state that receives the stop distance angle; the state found there must be
        /// a Slot221RelativeRotationAdjustState or the cast throws.
        /// </summary>
        private int _rotationAdjustStateIndex = 2;

        public Slot221WheelControllerFacade(IFramePulse framePulse, Slot221WheelConfig config, AbstractNode scene,
            IWheelNameConvention nameConvention, Slot221WheelSectorSelector sectorSelector, IList<Slot221BonusPrizeMessage> prizes,
            IList<double> prizeValues, int level) : base(framePulse, new NullSectorChangedSoundHandler())
        {
            _config = config;
            _scene = scene;
            _nameConvention = nameConvention;
            _sectorSelector = sectorSelector;

            _prizeMessages = prizes;
            _prizeValues = prizeValues;
            _level = level;
        }

        public void Start(int prizeId)
        {
            var sectorSelectionResult = _sectorSelector.Select(WheelController.Sectors, prizeId);
            ((Slot221RelativeRotationAdjustState)WheelController.States.First(i => i.Index == _rotationAdjustStateIndex))
                .WithStopDistanceAngle(sectorSelectionResult.AdjustDistanceAngle);
            
            ((RotationState)WheelController.States.First(i => i.Index == FinishRotationStateIndex))
                .WithDuration(sectorSelectionResult.Duration);

            base.Start(sectorSelectionResult.StopSector);
        }
        
        protected override TransformModel GetWheelTransform()
        {
            return _scene.FindById<AbstractNode>(_nameConvention.WheelName).TransformModel;
        }

        protected override IReadOnlyList<IWheelSector> CreateSectors()
        {
            var builder = new LeftCellWheelSectorBuilder();
            
            foreach (var sector in _config.SectorConfig)
            {
                // The prize message is looked up by the entry's prize id, and its id is then used
                // as an index into the prize values, so every id must be a valid index there.
                var message = _prizeMessages.First(i => i.id == sector.PrizeId);
                var prizeValue = _prizeValues[message.id];
                // The cast drops any fraction: 1250.75 becomes 1250.
                var sectorTextValue = (long)prizeValue;
                    
                var wheelSector = new WheelSectorContent(sector.PrizeId, sectorTextValue);

                var sectorObject = _scene.FindById<ControlNode>($"item_{sector.DisplayIndex}");
                var sectorTextObject = sectorObject.FindById<AbstractTextRendererNode>("prize_text");
                
                // One content facade serves the node "item_{DisplayIndex}" and its "prize_text"
                // child, and formats wins to three significant digits.
                var sectorContent = new Slot221WheelSectorContentFacade(_level, wheelSector, sectorObject, sectorTextObject,
                    win => win.ToShortenedString(precision: 3), "sector_{0}");

                // Each subsector adds one wheel sector with its cell count, all sharing this
                // entry's content facade.
                foreach (var pCount in sector.SubSectors)
                {
                    builder.AddSector(pCount.CellCount, sectorContent);
                }
            }

            return builder.Build();
        }

        protected override IReadOnlyList<IWheelState> CreateStates()
        {
            return new Slot221WheelStateBuilder().Build(_config);
        }

        protected override ISectorDetector CreateSectorDetector()
        {
            return new LeftDirectionSectorDetector();
        }
    }
}
