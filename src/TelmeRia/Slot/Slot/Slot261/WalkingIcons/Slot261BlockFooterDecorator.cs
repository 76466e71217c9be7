/*
 * Wraps another walking-icons controller and sets the spin/stop footer before passing each call
 * on: busy-spin when icons are created, busy-stop when they move. RemoveIcons is passed through
 * with no footer change.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WalkingIcons;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.Slot.Slot261.WalkingIcons
{
    public class Slot261BlockFooterDecorator : IWalkingIconsController
    {
        private readonly IWalkingIconsController _iconsController;
        private readonly ISpinStopFooter _footer;

        public Slot261BlockFooterDecorator(IWalkingIconsController iconsController, ISpinStopFooter footer)
        {
            _iconsController = iconsController;
            _footer = footer;
        }

        public Task CreateIconsAsync(CancellationToken token)
        {
            // The footer is switched synchronously before the inner task is started, so it changes
            // even if that task completes at once.
            _footer.ToBusySpin();
            return _iconsController.CreateIconsAsync(token);
        }

        public Task MoveIconsAsync(CancellationToken token)
        {
            _footer.ToBusyStop();
            return _iconsController.MoveIconsAsync(token);
        }

        public void RemoveIcons()
        {
            _iconsController.RemoveIcons();
        }
    }
}
