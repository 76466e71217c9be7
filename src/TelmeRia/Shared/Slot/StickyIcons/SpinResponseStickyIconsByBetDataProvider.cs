using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.StickyIcons
{
    /// <summary>
    /// Builds the sticky-icons-by-bet model from the provider's current spin response, as
    /// SpinResponseProgressByBetDataProvider does the progress. No file names the feature:
    /// "STICKY_ICONS_BY_BET_FEATURE" is this build's, after PROGRESS_BY_BET_FEATURE.
    /// </summary>
    public class SpinResponseStickyIconsByBetDataProvider<T> : IStickyIconsByBetDataProvider where T : SpinResponse
    {
        public const string StickyIconsByBetTriggerType = "STICKY_ICONS_BY_BET_FEATURE";

        private readonly IResponseProvider<T> _responseProvider;

        public SpinResponseStickyIconsByBetDataProvider(IResponseProvider<T> responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public StickyIconsByBetModel GetData()
        {
            var modelItems = _responseProvider
                .Current
                .GetFeatureValues<StickyIconsByBetItem>(StickyIconsByBetTriggerType)
                .Select(item => new StickyIconsByBetItemModel(item.BetValue, item.Icons))
                .ToList();
            return new StickyIconsByBetModel(modelItems);
        }
    }
}
