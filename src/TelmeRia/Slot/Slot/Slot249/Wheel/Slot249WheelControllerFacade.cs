/*
 * Sets up one wheel level. Sectors are built from that level's config entries with their prize
 * values and scene nodes, states come from the whole config, and Start aims the spin at a prize.
 * Start asks the sector selector for a stop sector, an adjust angle and a duration. It writes the
 * angle and duration into two states found by index, and then starts the base rotation.
 */
using TelmeRia.Slot.Slot.Slot221.Bonus;
using TelmeRia.Slot.Slot.Slot221.Wheel;
using TelmeRia.Slot.Wheel;
using TelmeRia.Slot.Wheel.CustomConfig;
using TelmeRia.Slot.Wheel.SectorContent;
using TelmeRia.Slot.Wheel.WheelStates;
using TelmeRia.Shared.Slot.Wheel.Facade;
using Monosyne;
using Monosyne.Models;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Machine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot249.Wheel
{
    public class Slot249WheelControllerFacade : WheelControllerFacadeBase
    {
        private readonly int _level;
        private readonly Slot249WheelConfig _config;
        private readonly Slot249WheelSectorSelector _sectorSelector;
        private readonly IList<Slot221BonusPrizeMessage> _prizeMessages;
        private readonly IList<double> _prizeValues;
        private readonly AbstractNode _scene;
        private readonly IWheelNameConvention _nameConvention;
        /// <summary>
        /// State indexes looked up in Start. The states found there must be of the types they are
        /// cast to, or Start throws.
        /// </summary>
        public const int FinishRotationStateIndex = 3;
        private readonly int _rotationAdjustStateIndex = 2;

        public Slot249WheelControllerFacade(IFramePulse framePulse, 
            Slot249WheelConfig config, 
            AbstractNode scene, 
            IWheelNameConvention nameConvention, 
            Slot249WheelSectorSelector sectorSelector, 
            IList<Slot221BonusPrizeMessage> bonusPrizeMessages, 
            IList<double> bonusGamePrizes, 
            int level) :
            base(framePulse, new NullSectorChangedSoundHandler(), 0)
        {
            _config = config;
            _scene = scene;
            _nameConvention = nameConvention;
            _sectorSelector = sectorSelector;
            _prizeMessages = bonusPrizeMessages;
            _prizeValues = bonusGamePrizes;
            _level = level;
        }

        public void Start(int prizeId)
        {
            // Both states are configured before base.Start so that this spin uses this prize's
            // stop angle and duration. First throws if no state has the index.
            var selectionResult = _sectorSelector.Select(this.WheelController.Sectors, prizeId);

            ((Slot221RelativeRotationAdjustState)this.WheelController.States.First(i => i.Index == _rotationAdjustStateIndex))
                .WithStopDistanceAngle(selectionResult.AdjustDistanceAngle);

            ((RotationState)this.WheelController.States.First(i => i.Index == FinishRotationStateIndex))
                .WithDuration(selectionResult.Duration);

            base.Start(selectionResult.StopSector);
        }

        protected override TransformModel GetWheelTransform()
        {
            return _scene.FindById<AbstractNode>(_nameConvention.WheelName).TransformModel;
        }

        protected override IReadOnlyList<IWheelSector> CreateSectors()
        {
            var sectorBuilder = new RightCellWheelSectorBuilder();

            // Only the entries of this level are built, and the level also selects the scene
            // nodes.
            using (var enumerator = _config.SectorConfig[_level].GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    WheelCellSectorItemInfoBase sector = enumerator.Current;

                    // First throws when no prize message has the sector's PrizeId.
                    var prizeMessage = _prizeMessages.First(i => i.id == sector.PrizeId);

                    // The prize message id equals sector.PrizeId here, so prize values are indexed
                    // by prize id.
                    var winValue = (long)_prizeValues[prizeMessage.id];
                    var content = new WheelSectorContent(sector.PrizeId, winValue);
                    // Node ids join level and display index without a separator: level 1 and
                    // display index 4 give item_14.
                    var sectorObject = _scene.FindById<ControlNode>($"item_{_level}{sector.DisplayIndex}");
                    var sectorTextObject = sectorObject.FindById<AbstractTextRendererNode>("value");
                    // Win values are shown as plain ToString text, without grouping.
                    var contentFacade = new Slot249WheelSectorContentFacade(content, sectorObject, sectorTextObject, (long win) => { return win.ToString(); });

                    if (prizeMessage.type == BonusPrizeType.GameMultiplier)
                    {
                        var multiplierTextObject = sectorObject.FindById<AbstractTextRendererNode>("multiplier");
                        multiplierTextObject.TextRenderer.Text = $"{prizeMessage.multiplier}x";
                    }

                    // Every sub-sector adds CellCount cells that share one content facade. An
                    // entry split into several sub-sectors therefore shows the same prize in each
                    // part.
                    foreach (var subSector in sector.SubSectors)
                    {
                        sectorBuilder.AddSector(subSector.CellCount, contentFacade);
                    }
                }
            }

            return sectorBuilder.Build();
        }

        protected override IReadOnlyList<IWheelState> CreateStates()
        {
            return new Slot249WheelStateBuilder()
                .Build(_config);
        }

        protected override ISectorDetector CreateSectorDetector()
        {
            return new RightDirectionSectorDetector();
        }
    }
}
