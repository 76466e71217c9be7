/*
 * Works out which icons the reels show for a chosen feature bet, using config and the current spin
 * response. CalculateSpinnedReels takes the fake spinning reels configured for that bet from
 * either the regular or the free-spins config, depending on the engine active now.
 * CalculateActualReels rewrites the response's view reels, passing each icon through the default
 * icon mapping and then through the bet's gold mapping.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FakeReel;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot273.FeatureBet
{
    public class Slot273IconsCalculator
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot273FakeReelConfig _fakeReelConfig;
        private readonly Slot273RegularConfig _regularConfig;
        private readonly Slot273FreeSpinsConfig _freeSpinsConfig;

        private int RegularEngineIndex => _regularConfig.RegularEngineIndex;

        public Slot273IconsCalculator(IResponseProvider<SpinResponse> responseProvider,
            Slot273FakeReelConfig fakeReelConfig,
            Slot273RegularConfig regularConfig,
            Slot273FreeSpinsConfig freeSpinsConfig)
        {
            _responseProvider = responseProvider;
            _fakeReelConfig = fakeReelConfig;
            _regularConfig = regularConfig;
            _freeSpinsConfig = freeSpinsConfig;
        }

        public List<List<int>> CalculateSpinnedReels(int featureBetId)
        {
            var engineIndex = GetCurrentReelEngineIndex();

            return GetFakeReelIcons(engineIndex, featureBetId).Transpose();
        }



        /// <summary>
        /// Starts from the regular engine's active game zone in the current response. When that
        /// response carries any free spins, the zone is translated through FreeSpinsIndexMapping,
        /// so zone 0 becomes FreeSpinsIndexMapping[0].
        /// </summary>
        private int GetCurrentReelEngineIndex()
        {
            var engineIndex = _responseProvider.Current.GetActiveGameZone(RegularEngineIndex);
            if (_responseProvider.Current.FreeSpins.Count > 0)
            {
                engineIndex = _freeSpinsConfig.FreeSpinsIndexMapping[engineIndex];
            }

            return engineIndex;
        }

        public List<List<int>> CalculateActualReels(int featureBetId)
        {
            // Expects a GoldIconsMapping entry for this bet id. If that entry's Mappings is null,
            // icons get only the default mapping.
            var iconMapping =
                _fakeReelConfig.GoldIconsMapping.FirstOrDefault(x => x.FeatureBetId == featureBetId);

            return _responseProvider.Current.ViewReels
                .Select(vr => vr.Select(i => MapGoldIconByFeatureBetId(i, iconMapping)).ToList()).ToList();
        }

        private int MapGoldIconByFeatureBetId(int iconId, IconMapping mapping)
        {
            // The default mapping runs first, and the gold lookup uses its result. For example, if
            // the defaults map 7 to 2 and the bet maps 2 to 9, icon 7 ends as 9. An icon in
            // neither map stays as it is.
            iconId = GetDefaultIcon(iconId);
            if (mapping.Mappings != null && mapping.Mappings.ContainsKey(iconId))
            {
                return mapping.Mappings[iconId];
            }

            return iconId;
        }

        private int GetDefaultIcon(int iconId)
        {
            if (_fakeReelConfig.DefaultIconsMapping.ContainsKey(iconId))
            {
                return _fakeReelConfig.DefaultIconsMapping[iconId];
            }

            return iconId;
        }

        private List<List<int>> GetFakeReelIcons(int engineIndex, int featureBetId)
        {
            if (engineIndex == RegularEngineIndex)
            {
                return _regularConfig.FakeReels.FirstOrDefault(f => f.FeatureBetId == featureBetId).SpinedReels;
            }

            return _freeSpinsConfig.FakeReels.FirstOrDefault(f => f.FeatureBetId == featureBetId).SpinedReels;
        }
    }
}
