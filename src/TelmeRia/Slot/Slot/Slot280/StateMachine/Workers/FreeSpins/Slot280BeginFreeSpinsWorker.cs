/*
 * Two state-machine workers that hand their whole job to a Slot280FreeSpinsController: the begin
 * worker runs BeginFreeSpinsAsync and the end worker runs EndFreeSpinsAsync, passing the
 * cancellation token straight through. Neither keeps state of its own. Each controller method
 * reads the current spin response when it is called, so the result depends on the response that is
 * current at that moment.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Slot.Slot.Slot280.Music;
using TelmeRia.Slot.Slot.Slot280.Popups.StartFreeSpins;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SelectGame;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;
using Slots.Common.Helpers;
using TelmeRia.Core.Conditions;
using static TelmeRia.Core.EventArgs.FreeSpins.Base;
using System;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.Config.Regular;
using TelmeRia.Slot.Slot.Slot280.StateMachine;
using TelmeRia.Slot.Slot.Slot280.Popups.RetriggerFreeSpins;
using TelmeRia.Slot.Slot.Slot280.Popups.EndFreeSpins;
using TelmeRia.Slot.Common.Infra;

namespace TelmeRia.Slot.Slot.Slot280.StateMachine.Workers.FreeSpins
{
  /// <summary>
  /// State-machine worker that runs the free-spins start sequence through the shared controller.
  /// </summary>
  internal class Slot280BeginFreeSpinsWorker : IWorker
  {
    /// <summary>
    /// No null check is made here; a null controller fails only when DoWorkAsync runs.
    /// </summary>
    private readonly Slot280FreeSpinsController _freeSpinsController;

    public Slot280BeginFreeSpinsWorker(Slot280FreeSpinsController freeSpinsController) => _freeSpinsController = freeSpinsController;

    /// <summary>
    /// The controller's task is returned as is, so its cancellation or exception reaches the caller
    /// unchanged. It copies base reels into free-spins mode, switches mode, shows the start popup
    /// and starts music.
    /// </summary>
    public Task DoWorkAsync(CancellationToken token) => _freeSpinsController.BeginFreeSpinsAsync(token);
  }

  /// <summary>
  /// State-machine worker that runs the free-spins end sequence; it shares one controller with the
  /// start worker.
  /// </summary>
  internal class Slot280EndFreeSpinsWorker : IWorker
  {
    private readonly Slot280FreeSpinsController _freeSpinsController;

    public Slot280EndFreeSpinsWorker(Slot280FreeSpinsController freeSpinsController) => _freeSpinsController = freeSpinsController;

    /// <summary>
    /// Reverses the begin step: after an optional winbox delay and the end popup, reels are copied
    /// back to the base mode and the base game is activated.
    /// </summary>
    public Task DoWorkAsync(CancellationToken token) => _freeSpinsController.EndFreeSpinsAsync(token);
  }
}
