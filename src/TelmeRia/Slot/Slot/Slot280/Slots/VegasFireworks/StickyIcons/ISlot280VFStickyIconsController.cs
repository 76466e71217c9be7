/*
 * Declares board-wide Slot280 VegasFireworks sticky steps: sticking icons, preparing, showing and
 * exploding fireworks, winning and unsticking; unlike ISlot280VFStickyControl, no method takes
 * positions.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.StickyIcons;

interface ISlot280VFStickyIconsController
{
    Task StickIconsAsync(CancellationToken token);

    Task StickNewIconsAsync(CancellationToken token);

    Task PrepareFireworksAsync(CancellationToken token);

    void ShowFireworks();

    Task ShowExplosionsAsync(CancellationToken token);

    Task WinAsync(CancellationToken token);

    void UnstickIcons();
}
