/*
 * Rewrites the collectible icons found in the last spin of a restored game into their substitutes
 * on the initial reels, using the last spin's stage tables.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot184
{
    internal class Slot184StartGameResponseProvider : StartGameResponseProvider
    {
        private const int LinesCount = 2;
        private readonly Slot184Config _config;

        public Slot184StartGameResponseProvider(Slot184Config config)
        {
            _config = config;
        }

        public override TelmeRia.Core.ReelNetAPI.StartGameResponse ConvertObject(Slots.Common.API.Model.Machine.StartGameResponse gameResponse)
        {
            var originStartGameResponse = base.ConvertObject(gameResponse);
            var gameStage = gameResponse.lastSpinResult.gameStage;
            var collectableFoundIconIndexs = originStartGameResponse.SpinResponse.FindIcons(_config.CollectiblesIcons[gameStage].ToArray());
            if (collectableFoundIconIndexs.Count > 0)
            {
                foreach (var collectableFoundIconIndex in collectableFoundIconIndexs)
                {
                    // The found icon's position in the stage's collectible list selects its
                    // substitute at the same index.
                    var collectableIndex = _config.CollectiblesIcons[gameStage].IndexOf(collectableFoundIconIndex.DrawableIndex);
                    originStartGameResponse.InitialReels[LinesCount - collectableFoundIconIndex.Line][collectableFoundIconIndex.Reel] =
                            _config.SubstitueCollectiblesIcons[gameStage][collectableIndex];
                }
            }
            return originStartGameResponse;
        }
    }
}
