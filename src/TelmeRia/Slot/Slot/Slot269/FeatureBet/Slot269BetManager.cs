/*
 * Chooses the feature bet on startup from the server's bet list. The entry flagged active is
 * taken; otherwise the highest-valued entry is used. That highest entry is also remembered as the
 * default, so callers can ask whether the current bet is still the default one.
 */
using System;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.SlotCommon;
using Slots.Common.API.Model.Machine.Features;
using Monosyne.Ext;
using System.Linq;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot269.FeatureBet
{
    internal class Slot269BetManager : FeatureBetFeatureManager
    {
        private int _defaultBetId;

        public bool IsDefaultFeatureBet => _featureBetId == _defaultBetId;

        /// <summary>
        /// Single throws if no entry, or more than one entry, carries the current id.
        /// </summary>
        protected override FeatureBetMultiplierItem CurrentFeatureBet => FeatureBetValues.Single(i => i.BetId == _featureBetId);

        public Slot269BetManager(ICurrentSlotIdStorage slotIdStorage, IGameSession gameSession, IEventAggregator eventAggregator) : base(slotIdStorage, gameSession, eventAggregator)
        {
        }
        protected override void InitializeCurrentFeatureBet()
        {
            if (FeatureBetValues.IsNullOrEmpty())
            {
                throw new InvalidOperationException("The server didn't provide features configuration!");
            }

            // When no entry is active, or the active one has id 0, the id becomes 0 and the check
            // below swaps in the default.
            _featureBetId = FeatureBetValues.FirstOrDefault(x => x.Active)?.BetId ?? 0;
            // The highest BetValue becomes the default: for values 1, 2 and 5, the id of the 5
            // entry is taken. OrderBy is stable, so a tie goes to the later of the equal entries.
            _defaultBetId = FeatureBetValues.OrderBy(x => x.BetValue).Last().BetId;
            if (_featureBetId == 0)
            {
                _featureBetId = _defaultBetId;
            }
        }
    }
}
