using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.PririTix;
using TelmeRia.Shared.Slot;
using Slots.Common;

namespace TelmeRia.Shared.Managers
{
    /// <summary>
    /// The bet of a machine: the bet levels (features) the server offers, the one chosen, and the
    /// lines played. A level is open once the player's level reaches its LevelId. The total bet is
    /// the feature value times the multiplier, which is the lines count. The last bet of each
    /// machine is kept for the run of the app and comes back when the machine is opened again.
    /// </summary>
    public abstract class GameFeatureManager : IPostConstructionWithParameter<StartGameResponse>
    {
        private static readonly Dictionary<int, KeyValuePair<int, int>> BetCache = new Dictionary<int, KeyValuePair<int, int>>();

        protected readonly IGameSession _gameSession;
        protected readonly IEventAggregator _eventAggregator;
        protected readonly int _subGameId;

        protected List<GameFeatureModel> _features = new List<GameFeatureModel>();
        protected int _featureIndex;
        protected int _linesCount;

        protected GameFeatureManager(ICurrentSlotIdStorage slotIdStorage, IGameSession gameSession,
            IEventAggregator eventAggregator)
        {
            _gameSession = gameSession;
            _eventAggregator = eventAggregator;
            _subGameId = slotIdStorage.CurrentSlotId;
        }

        public GameFeatureModel Feature => _features[_featureIndex];

        public int BetId => Feature.Id;

        /// <summary>The id sent as the bet multiplier of a spin: the chosen bet's, whose value goes with it.</summary>
        public int BetMultiplierId => BetId;

        public long FeatureValue => Feature.Value;

        public int LinesCount { get; protected set; }

        public virtual int MinLinesCount => 1;

        public int MaxLinesCount => _linesCount;

        protected virtual int Multiplier => LinesCount;

        public long MinFeature => _features[0].Value;

        protected long MaxFeature => _features[MaxFeatureIndex].Value;

        public virtual long TotalFeatureValue => FeatureValue * Multiplier;

        public virtual long MinFeatureValue => MinFeature * Multiplier;

        public virtual long MaxFeatureValue => MaxFeature * Multiplier;

        /// <summary>
        /// The highest level open at the player's level; the first level is always open.
        /// </summary>
        private int MaxFeatureIndex
        {
            get
            {
                var index = _features.FindLastIndex(f => f.LevelId <= _gameSession.CurrentLevel);
                return index < 0 ? 0 : index;
            }
        }

        /// <summary>
        /// A cached bet wins over the start response.
        /// </summary>
        public virtual void PostConstruction(StartGameResponse startConfig)
        {
            SetMaxLines(startConfig);
            InitGameFeatures(startConfig.GameFeatures);

            if (!TryRestoreBetFromCache(_subGameId))
            {
                LinesCount = _linesCount;
                SetFeatureDataFromStartGameResponse(startConfig);
            }

            CheckMaxFeatureIndex();
            OnBetInfoChanged();
        }

        public long GetBetValue(int featureId)
        {
            return _features.First(f => f.Id == featureId).Value;
        }

        public void IncreaseFeature()
        {
            if (_featureIndex < MaxFeatureIndex)
                _featureIndex++;
            OnBetInfoChanged();
        }

        public void DecreaseFeature()
        {
            DecreaseFeatureIndex();
            OnBetInfoChanged();
        }

        public void SetMaxFeature()
        {
            _featureIndex = MaxFeatureIndex;
            OnBetInfoChanged();
        }

        /// <summary>
        /// Takes the highest open level whose value is not above the given one, or the first level
        /// when every level is above it.
        /// </summary>
        public void SetFeatureValue(long value)
        {
            var index = _features.FindLastIndex(MaxFeatureIndex, MaxFeatureIndex + 1, f => f.Value <= value);
            _featureIndex = index < 0 ? 0 : index;
            OnBetInfoChanged();
        }

        /// <summary>
        /// An id the server did not offer leaves the bet as it is.
        /// </summary>
        public void SetFeatureId(int featureId)
        {
            var index = _features.FindIndex(f => f.Id == featureId);
            if (index >= 0)
                _featureIndex = index;
            OnBetInfoChanged();
        }

        public void IncreaseLines()
        {
            SetLinesCount(LinesCount + 1);
        }

        public void DecreaseLines()
        {
            SetLinesCount(LinesCount - 1);
        }

        public void SetMaxLines()
        {
            SetLinesCount(MaxLinesCount);
        }

        /// <summary>
        /// The count is kept between MinLinesCount and MaxLinesCount.
        /// </summary>
        public void SetLinesCount(int linesCount)
        {
            LinesCount = System.Math.Max(MinLinesCount, System.Math.Min(MaxLinesCount, linesCount));
            OnBetInfoChanged();
        }

        /// <summary>
        /// True when the player's coins cover the total bet.
        /// </summary>
        public bool ValidateBet()
        {
            return _gameSession.CurrentCoins >= TotalFeatureValue;
        }

        /// <summary>
        /// Lowers the bet level by level until the player's coins cover it or the first level is
        /// reached.
        /// </summary>
        public virtual void FixFeature()
        {
            while (!ValidateBet() && _featureIndex > 0)
                DecreaseFeatureIndex();
            OnBetInfoChanged();
        }

        protected void DecreaseFeatureIndex()
        {
            if (_featureIndex > 0)
                _featureIndex--;
        }

        protected void SetMaxLines(StartGameResponse startConfig)
        {
            _linesCount = startConfig.LinesCount;
        }

        /// <summary>
        /// Keeps the bet levels, lowest first; the line and multiplier features are not bet levels.
        /// </summary>
        protected void InitGameFeatures(IEnumerable<GameFeatureModel> features)
        {
            _features = features
                .Where(f => f.Type != GameFeatureType.Line && f.Type != GameFeatureType.Multiplier)
                .OrderBy(f => f.Value)
                .ToList();
        }

        protected void SetFeatureDataFromStartGameResponse(StartGameResponse startConfig)
        {
            _featureIndex = 0;
        }

        protected bool TryRestoreBetFromCache(int subGameId)
        {
            if (!BetCache.TryGetValue(subGameId, out var bet) || bet.Key >= _features.Count)
                return false;

            _featureIndex = bet.Key;
            LinesCount = System.Math.Max(MinLinesCount, System.Math.Min(MaxLinesCount, bet.Value));
            return true;
        }

        protected static bool IsFreeSpins(StartGameResponse startConfig)
        {
            return startConfig.CurrentFreeSpins > 0;
        }

        /// <summary>
        /// Brings a level above the player's level back to the highest open one.
        /// </summary>
        protected void CheckMaxFeatureIndex()
        {
            if (_featureIndex > MaxFeatureIndex)
                _featureIndex = MaxFeatureIndex;
        }

        protected void OnBetInfoChanged()
        {
            BetCache[_subGameId] = new KeyValuePair<int, int>(_featureIndex, LinesCount);
        }
    }
}
