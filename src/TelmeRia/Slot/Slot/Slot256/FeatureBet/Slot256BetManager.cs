/*
 * Picks which feature-bet entry counts as current for this slot: on initialization the index of
 * the first entry flagged Active is stored, falling back to 0, and CurrentFeatureBet reads
 * FeatureBetValues at that index.
 */
using System.Linq;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Shared.Slot;
using Slots.Common;
using Slots.Common.API.Model.Machine.Features;

namespace TelmeRia.Slot.Slot.Slot256.FeatureBet
{
    internal class Slot256BetManager : FeatureBetFeatureManager
    {
        protected override FeatureBetMultiplierItem CurrentFeatureBet
            => FeatureBetValues[_featureBetId];
        public bool IsFeatureBetEnabled { get => FeatureBetId > 0; set => FeatureBetId = (value) ? 1 : 0; }

        public Slot256BetManager(ICurrentSlotIdStorage slotIdStorage, IGameSession gameSession, IEventAggregator eventAggregator)
            : base(slotIdStorage, gameSession, eventAggregator)
        {
        }

        protected override void InitializeCurrentFeatureBet()
        {
            var current = FeatureBetValues.FirstOrDefault(i => i.Active);
            // Example: values [inactive, active, active] give 1; no active entry gives 0.
            _featureBetId = current != null ? FeatureBetValues.IndexOf(current) : 0;
        }
    }
}
