/*
 * Decreases the feature index when the feature is fixed, unless the spin returned at game start
 * counts as free spins. The bet manager looks up an "IsFreeSpins" condition by name in its
 * constructor, keeps the start-game response in PostConstruction and evaluates the condition in
 * FixFeature. The registrar defines that condition over the current and passed spin responses.
 */
using TelmeRia.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Minigame.Common;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot205
{
    /// <summary>
    /// Adjusts the feature index when fixing the feature, except during free spins.
    /// </summary>
    internal class Slot205BetManager : StaticLinesBetManager
    {
        private readonly ICondition<SpinResponse> _condition;
        private StartGameResponse _startConfig;

        public Slot205BetManager(ICurrentSlotIdStorage slotIdStorage, IGameSession gameSession, IEventAggregator eventAggregator, IConditionProvider conditionProvider)
            : base(slotIdStorage, gameSession, eventAggregator)
        {
            // The name must match the one Slot205ConditionRegistrar registers.
            _condition = conditionProvider.GetGenericCondition<SpinResponse>("IsFreeSpins");
        }

        public override void PostConstruction(StartGameResponse startConfig)
        {
            // Kept so FixFeature can test the opening spin for free spins.
            _startConfig = startConfig;
            base.PostConstruction(startConfig);
        }

        /// <summary>
        /// The start-game response is checked, so PostConstruction must run before this.
        /// </summary>
        public override void FixFeature()
        {
            bool isFreeSpins = _condition.IsSatisfied(_startConfig.SpinResponse);

            if (!isFreeSpins)
            {
                DecreaseFeatureIndex();
            }
        }
    }

    internal class Slot205ConditionRegistrar : IConditionRegistrar
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot205ConditionRegistrar(IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public void RegisterConditions(IConditionProvider provider)
        {
            // With no current response, the null-conditional yields null and null > 0 is false, so
            // only the passed response decides; e.g. three free spins there make it true.
            provider.RegisterCondition(
                                       "IsFreeSpins",
                                       new FuncCondition<SpinResponse>(
                                                                       (startGameResponse)
                                                                       => _responseProvider.Current?.FreeSpins.Count > 0 || startGameResponse.FreeSpins.Count > 0));
        }
    }
}
