/*
 * Builds a progress-by-bet model from the current spin response held by the response provider.
 * Every GetData call reads Current again and returns a new model with one item per progress entry,
 * in the feature's order.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot;

namespace TelmeRia.Shared.Slot.Progress
{
    public class SpinResponseProgressByBetDataProvider<T>: IProgressByBetDataProvider where T : SpinResponse
    {
        private readonly IResponseProvider<T> _responseProvider;

        public SpinResponseProgressByBetDataProvider(IResponseProvider<T> responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public ProgressByBetModel GetData()
        {
            var modelItems = _responseProvider
                .Current
                .GetProgressByBetFeature()
                .Select(progressByBet => new ProgressByBetItemModel(progressByBet.BetValue,
                                                                    progressByBet.Value,
                                                                    progressByBet.Size)
                       ).ToList();
            return new ProgressByBetModel(modelItems);
        }
    }
}
