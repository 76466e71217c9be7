/*
 * Runs after a spin. When the current response carries the TRANSFER_ICONS_ON_GAME_FIELD feature,
 * it overwrites each view-reel cell holding the configured already-transformed icon id with the
 * icon at that spot in the feature's reels. The previous response is never read, and responses
 * without the feature are left untouched.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReponseModifiers;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using Slots.Common.API.Model.Machine.Features;

namespace TelmeRia.Slot.Slot.Slot264.ResponseProvider
{
    public class Slot264ResponseModifier : IResponseModifier<SpinResponse>
    {
        private const string TransferIconsFeatureName = "TRANSFER_ICONS_ON_GAME_FIELD";

        private readonly Slot264RespinsConfig _respinsConfig;

        public Slot264ResponseModifier(Slot264Config customConfig)
        {
            _respinsConfig = customConfig.Respins;
        }

        public void Modify(SpinResponse current, SpinResponse previous)
        {
            if (!current.IsFeatureExists(TransferIconsFeatureName))
                return;

            // Only the first feature entry is used. Its reels are indexed the other way round from
            // ViewReels, so cell ViewReels[2][0] takes transferredIcons[0][2].
            var transferredIcons = current.GetFeatureValues<TransferIconsFeature>(TransferIconsFeatureName).First().ViewReels;
            var reelsDatails = current.ViewReels;

            for (var i = 0; i < reelsDatails.Count; i++)
            {
                for (var j = 0; j < reelsDatails[i].Count; j++)
                {
                    if (reelsDatails[i][j] == _respinsConfig.AlreadyTrasformedIconId)
                    {
                        current.ViewReels[i][j] = transferredIcons[j][i];
                    }
                }
            }
        }
    }
}
