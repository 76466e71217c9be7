using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using Slots.Common.API.Model.Machine.Features.ExplosiveIconsFeature;

namespace TelmeRia.Slot.Slot.Slot260
{
    /// <summary>
    /// Slot260's reading of a spin response: the explosive icons feature, one entry a game mode.
    /// </summary>
    public static class Slot260SpinResponseExtensions
    {
        public const string ExplosiveIconsTriggerType = "EXPLOSIVE_ICONS_FEATURE";

        public static IList<ExplosiveIconsByGameMode> GetExplosiveIconsFeature(this SpinResponse response)
        {
            return response.GetFeatureValues<ExplosiveIconsByGameMode>(ExplosiveIconsTriggerType);
        }
    }
}
