/*
 * Declares per-position control of Slot280 VegasFireworks sticky icons: preparing, showing and
 * exploding fireworks at a level, creating, updating and unsticking value-bearing icons, playing
 * sounds and resetting everything.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.StickyIcons;

interface ISlot280VFStickyControl
{
    Task PrepareFireworksAsync(IList<int> positions, CancellationToken token);
    void ShowFirework(int position, int level);
    Task ExplodeAsync(int position, int level, CancellationToken token);

    void UnstickIcon(int position);
    Task CreateStickyIconAsync(int position, double value, bool animated, int jackpot, bool updated, CancellationToken token);
    void UpdateStickyIcon(int position, double value);
    /// <summary>
    /// Win effects come back as interval actions for the caller to run, not played directly.
    /// </summary>
    AbstractIntervalAction GetWinAction(int position, int jackpotId, bool updated);

    AbstractIntervalAction GetWinSound();

    void PlayLandingSound();
    void PlayUpdateSound();

    void ResetAll();
}
