/*
 * Resets the respin reel engine by building a grid of the configured empty icon and passing each
 * of its entries to that engine's SetIconId. The grid is sized from the engine's own reel and line
 * counts.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic
{
    using Configuration;
    using Shared.Slot.MultiEngine;
    using Shared.Slot.ReelEngineInfra;
    
    public class Slot278ReSpinRecoveryReelsController
    {
        private readonly ISlot278Config _config;
        private readonly IMultiReelEngine _multiReelEngine;

        public Slot278ReSpinRecoveryReelsController(ISlot278Config config, IMultiReelEngine multiReelEngine)
        {
            _config = config;
            _multiReelEngine = multiReelEngine;
        }

        public void RestoreReels()
        {
            // The grid takes its size from the respin engine's config, not from the regular slot
            // size.
            var reelEngine = _multiReelEngine.ReelEngines[_config.RespinEngineIndex];
            var viewReels = ViewReelsExtensions.CreateViewReels(
                _config.RespinConfig.EmptyIconId, 
                reelEngine.ReelConfig.ReelCount, 
                reelEngine.ReelConfig.LineCount);
            viewReels.For(x => reelEngine.SetIconId(x));
        }
    }
}
