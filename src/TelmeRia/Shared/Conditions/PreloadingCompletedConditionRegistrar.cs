using Slots.Common.Slot.DynamicAssets;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot;

namespace TelmeRia.Shared.Conditions
{
    /// <summary>
    /// Registers "IsPreloadingCompleted", which holds when the current slot's dynamic assets are preloaded (a slot
    /// the provider doesn't know counts as not preloaded, as the paytable reads it); Slot276's end of free spins
    /// picks its dynamic-assets popup on it.
    /// </summary>
    public class PreloadingCompletedConditionRegistrar : IConditionRegistrar
    {
        private readonly ISlotDynamicAssetsPreloadingStatusProvider _preloadingStatusProvider;
        private readonly ICurrentSlotIdStorage _currentSlotIdStorage;

        public PreloadingCompletedConditionRegistrar(ISlotDynamicAssetsPreloadingStatusProvider preloadingStatusProvider,
            ICurrentSlotIdStorage currentSlotIdStorage)
        {
            _preloadingStatusProvider = preloadingStatusProvider;
            _currentSlotIdStorage = currentSlotIdStorage;
        }

        public void RegisterConditions(IConditionProvider conditionProvider)
        {
            conditionProvider.RegisterCondition("IsPreloadingCompleted", new FuncCondition(() =>
                _preloadingStatusProvider.Contains(_currentSlotIdStorage.CurrentSlotId)
                && _preloadingStatusProvider.IsPreloadingCompleted(_currentSlotIdStorage.CurrentSlotId)));
        }
    }
}
