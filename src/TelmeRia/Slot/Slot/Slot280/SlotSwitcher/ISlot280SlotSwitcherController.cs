/*
 * Declares how the Slot280 game switches among base game, free spins and respins, each activated
 * for a given Slot280GameMode in both a synchronous and a cancellable asynchronous form.
 */
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;

namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher;

interface ISlot280SlotSwitcherController
{
    void ActivateBaseGame(Slot280GameMode mode);
    Task ActivateBaseGameAsync(Slot280GameMode mode, System.Threading.CancellationToken token);

    void ActivateFreeSpins(Slot280GameMode mode);
    Task ActivateFreeSpinsAsync(Slot280GameMode mode,  System.Threading.CancellationToken token);

    void ActivateReSpins(Slot280GameMode mode);
    Task ActivateReSpinsAsync(Slot280GameMode mode, System.Threading.CancellationToken token);

    /// <summary>
    /// Only respins offer an icon-keeping variant, and it exists only as an async call.
    /// </summary>
    Task ActivateReSpinsAndKeepIconsAsync(Slot280GameMode mode, System.Threading.CancellationToken token);
}
