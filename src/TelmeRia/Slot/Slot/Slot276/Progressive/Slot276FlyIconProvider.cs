/*
 * Finds the reel cells in the current spin response whose icon id is a key of the config's
 * FeatureIdByIconId map. Only those cells take part in the flying-progress sequence.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;

namespace TelmeRia.Slot.Slot.Slot276.Progressive
{
    public class Slot276FlyIconProvider
    {
        private readonly ISlot276FlyingConfig _flyingConfig;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot276FlyIconProvider(
            ISlot276FlyingConfig flyingConfig,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _flyingConfig = flyingConfig;
            _responseProvider = responseProvider;
        }

        /// <summary>
        /// Current is read on every call, so the result always reflects the latest spin response.
        /// The keys are copied into a list before they are passed to ViewReels.Find.
        /// </summary>
        public IEnumerable<IconIndex> GetFlyIcons() => 
            _responseProvider.Current.ViewReels.Find(_flyingConfig.FeatureIdByIconId.Keys.ToList());
    }
}
