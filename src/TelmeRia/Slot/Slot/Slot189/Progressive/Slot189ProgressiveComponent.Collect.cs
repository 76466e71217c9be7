using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.SlotCommon.Slot189;

namespace TelmeRia.Slot.Slot.Slot189.Progressive
{
    /// <summary>
    /// Collecting the black pearls into the progress bar (the part of the component its other members call).
    /// </summary>
    internal partial class Slot189ProgressiveComponent
    {
        /// <summary>
        /// Sends flying to the bar every black pearl of the last response not collected yet: those of the
        /// stopped reel, or of every reel for -1, on the lines the zone opens (zone -1: the response's active
        /// zone). Each pearl adds its progress when its flight ends.
        /// </summary>
        private void CollectProgressiveIcons(int reelIndex, int zoneId)
        {
            var response = LastResponse;
            var disabledLines = Slot189Helper.GetDisabledLinesByZone(zoneId < 0 ? response.GetActiveGameZone() : zoneId);
            var icons = Slot189Helper.GetIcons(response, id => _slotConfig.Respins.IsBlackPearlIcon(id))
                .Where(icon => reelIndex < 0 || icon.Reel == reelIndex)
                .Where(icon => !disabledLines.Contains(GetEngineIndex(icon)))
                .Except(_progressedIcons, _overlayIconsAnimationComparer)
                .ToList();

            _progressedIcons.AddRange(icons);
            foreach (var icon in icons)
            {
                _flyingObjectActivators[GetEngineIndex(icon)].StartFlying(0, icon.Reel, 0, null, () => OnIconFlyEnded(icon));
            }
        }

        /// <summary>
        /// Lines count from the bottom and the respin engines from the top, as the sticky pearls are placed.
        /// </summary>
        private int GetEngineIndex(IconIndex icon)
        {
            return _flyingObjectActivators.Count - icon.Line - 1;
        }
    }
}
