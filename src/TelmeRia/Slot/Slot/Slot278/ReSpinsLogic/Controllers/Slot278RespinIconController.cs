/*
 * Starts the "anticipation" animation on the respin engine's force-stopped entity at each prize
 * position.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot278.Configuration;

namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Controllers {
    public class Slot278RespinIconController
    {
        private readonly IMultiReelEngine _engines;
        private readonly ISlot278Config _config;

        public Slot278RespinIconController(IMultiReelEngine engines, ISlot278Config config)
        {
            _engines = engines;
            _config = config;
        }

        public void AnimatePrizes(IList<PrizeGridItemData> icons)
        {
            // The respin engine is picked from the config's index.
            var engine = _engines.ReelEngines[_config.RespinEngineIndex];
            
            foreach (var icon in icons)
            {
                // The flat grid position is split into a reel and a line using the respin slot
                // width.
                var index = icon.Position.GetIndex(_config.ReSpinSlotSize.Width);
                var entity = engine.GetForceStopedEntity(index.Reel, index.Line);
                engine.StartAnimation(entity, "anticipation");
            }
        }
    }
}
