/*
 * Turns reel cells into sticky flying items. The feature id for each cell comes from the config,
 * looked up by the cell's DrawableIndex. Removal requests are passed on unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;

namespace TelmeRia.Slot.Slot.Slot276.Progressive
{
    public class Slot276StickyIconsController
    {
        private readonly ISlot276FlyingConfig _flyingConfig;
        private readonly Slot276StickyIconController _stickyIconController;

        public Slot276StickyIconsController(ISlot276FlyingConfig flyingConfig, Slot276StickyIconController stickyIconController)
        {
            _flyingConfig = flyingConfig;
            _stickyIconController = stickyIconController;
        }

        public Task<Slot276FlyingItemUiControl[]> StickIconsAsync(IEnumerable<IconIndex> icons, CancellationToken token)
        {
            // Task.WhenAll starts every creation at once and returns the controls in the same
            // order as the input cells. If any creation fails, the whole task faults.
            return Task.WhenAll(icons
                .Select(i => _stickyIconController.StickIconAsync(_flyingConfig.FeatureIdByIconId[i.DrawableIndex], i.AsPoint(), token)));
        }

        public void RemoveIcons()
        {
            _stickyIconController.RemoveIcons();
        }

        public void RemoveIcon(Monosyne.Point position)
        {
            _stickyIconController.RemoveIcon(position);
        }
    }
}
