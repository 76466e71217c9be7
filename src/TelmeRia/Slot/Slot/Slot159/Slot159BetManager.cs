/*
 * Sets up this slot's bet once the start-game response arrives. It fixes the maximum line count
 * and registers the non-null game features. It then either keeps a bet restored from cache or
 * takes the line count and feature data from the response. Finally it checks the feature index and
 * announces the bet change.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot159
{
    internal class Slot159BetManager : StaticLinesBetManager
    {
        public Slot159BetManager(ICurrentSlotIdStorage slotIdStorage, IGameSession gameSession, IEventAggregator eventAggregator) : base(slotIdStorage, gameSession, eventAggregator)
        {
        }
        
        public override void PostConstruction(StartGameResponse startConfig)
        {
            SetMaxLines(startConfig);
            var features = startConfig.GameFeatures.Where(s => s != null);

            InitGameFeatures(features);

            // During free spins a cached bet is ignored, so the line count and feature data come
            // from the response.
            if (!TryRestoreBetFromCache(_subGameId) || IsFreeSpins(startConfig))
            {
                LinesCount = _linesCount;
                SetFeatureDataFromStartGameResponse(startConfig);
            }

            CheckMaxFeatureIndex();
            OnBetInfoChanged();
        }
    }
}
