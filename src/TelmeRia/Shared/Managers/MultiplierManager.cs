using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot;
using Slots.Common;

namespace TelmeRia.Shared.Managers
{
    /// <summary>
    /// The bet of a machine whose spins send the chosen bet as a multiplier (MultiplierData): the
    /// levels are the multiplier features the server offers (the bet features when it offers
    /// none), every line is always played. The last bet is restored from the one kept for the
    /// machine id given, or for the current machine when no id is given.
    /// </summary>
    public class MultiplierManager : StaticLinesBetManager
    {
        private readonly int _machineId;

        public MultiplierManager(ICurrentSlotIdStorage slotIdStorage, IGameSession gameSession, IEventAggregator eventAggregator)
            : this(slotIdStorage, gameSession, eventAggregator, slotIdStorage.CurrentSlotId)
        {
        }

        public MultiplierManager(ICurrentSlotIdStorage slotIdStorage, IGameSession gameSession, IEventAggregator eventAggregator, int machineId)
            : base(slotIdStorage, gameSession, eventAggregator)
        {
            _machineId = machineId;
        }

        public override void PostConstruction(StartGameResponse startConfig)
        {
            SetMaxLines(startConfig);
            var multipliers = startConfig.GameFeatures.Where(f => f.Type == GameFeatureType.Multiplier).OrderBy(f => f.Value).ToList();
            if (multipliers.Count > 0)
                _features = multipliers;
            else
                InitGameFeatures(startConfig.GameFeatures);

            if (!TryRestoreBetFromCache(_machineId))
            {
                LinesCount = _linesCount;
                SetFeatureDataFromStartGameResponse(startConfig);
            }

            CheckMaxFeatureIndex();
            OnBetInfoChanged();
        }
    }
}
