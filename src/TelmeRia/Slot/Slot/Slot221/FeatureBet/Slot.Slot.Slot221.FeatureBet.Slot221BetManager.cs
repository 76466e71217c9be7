/*
 * Resolves the current feature bet by matching the stored feature bet id against the largest value
 * in each FeatureBetValues entry's Reels list. For example, an entry whose Reels are [0, 1, 2] has
 * id 2.
 */
using System.Linq;
using Slots.Common;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Shared.Slot;
using Slots.Common.API.Model.Machine.Features;

namespace TelmeRia.Slot.Slot.Slot221.FeatureBet
{
    using TelmeRia.Shared.Slot;
    using Slots.Common;

    internal class Slot221BetManager : FeatureBetFeatureManager
    {
        /// <summary>
        /// LINQ First throws when no entry's highest reel equals _featureBetId, so the id must
        /// always name an existing entry.
        /// </summary>
        protected override FeatureBetMultiplierItem CurrentFeatureBet => FeatureBetValues.First(i => i.Reels.Max() == _featureBetId);

        public Slot221BetManager(ICurrentSlotIdStorage slotIdStorage, IGameSession gameSession, IEventAggregator eventAggregator) : base(slotIdStorage, gameSession, eventAggregator)
        {
        }

        protected override void InitializeCurrentFeatureBet()
        {
            // Seeds the id from the first Active entry, or 0 when no entry is active.
            _featureBetId = FeatureBetValues.FirstOrDefault(x => x.Active)?.Reels.Max() ?? 0;
        }
    }
}
