/*
 * Reads a reel's multiplier from the current spin response. It maps the reel id to a progress id
 * through the config, then fetches that progress value.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier
{
    public class Slot278FreeSpinsWildMultiplierDataProvider : ISlot278WildMultiplierDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IDictionary<int, int> _progressConfig;

        public Slot278FreeSpinsWildMultiplierDataProvider(IResponseProvider<SpinResponse> responseProvider,
            IDictionary<int, int> progressConfig)
        {
            _responseProvider = responseProvider;
            _progressConfig = progressConfig;
        }

        public int GetMultiplier(int reelId)
        {
            // A reel id that is absent from the config makes the indexer throw.
            var progressId = _progressConfig[reelId];
            // For example, with config {1: 7}, reel 1 reads progress id 7 from the current
            // response.
            return _responseProvider.Current.TryGetProgressValue(progressId, 0);
        }
    }
}
