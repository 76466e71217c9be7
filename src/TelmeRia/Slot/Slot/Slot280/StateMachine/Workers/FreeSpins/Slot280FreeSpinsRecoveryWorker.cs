/*
 * A worker that restores an interrupted free-spins round by calling the controller's
 * RecoveryFreeSpinsAsync. That method reads the start-game response instead of the current spin
 * response, and shows no popups.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Popups;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SelectGame;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
using Slots.Common;
using Slots.Common.BlockingAction;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot280.Popups.StartFreeSpins;
using TelmeRia.Slot.Slot.Slot280.Popups.RetriggerFreeSpins;
using TelmeRia.Slot.Slot.Slot280.Popups.EndFreeSpins;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start;
using XLog;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Slot.Slot280.Music;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration;
using TelmeRia.Slot.Slot.Slot280.Config.Regular;

namespace TelmeRia.Slot.Slot.Slot280.StateMachine.Workers.FreeSpins
{
  internal class Slot280FreeSpinsRecoveryWorker : IWorker
  {
    private readonly Slot280FreeSpinsController _freeSpinsController;

    public Slot280FreeSpinsRecoveryWorker(Slot280FreeSpinsController freeSpinsController) => _freeSpinsController = freeSpinsController;

    /// <summary>
    /// The controller does all its recovery work synchronously, so the task returned here is
    /// already complete.
    /// </summary>
    public Task DoWorkAsync(CancellationToken token) => _freeSpinsController.RecoveryFreeSpinsAsync(token);
  }
}
