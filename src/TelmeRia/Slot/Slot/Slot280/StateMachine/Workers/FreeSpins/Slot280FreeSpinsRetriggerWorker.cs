/*
 * A worker that shows the free-spins retrigger popup through the controller's
 * RetriggerFreeSpinsAsync. The popup data comes from the shared start-data provider, and this path
 * changes no reels, modes or music.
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
using TelmeRia.Slot.Slot.Slot280.Config.Regular;
using TelmeRia.Slot.Slot.Slot280.Music;
using TelmeRia.Slot.Slot.Slot280.Popups.RetriggerFreeSpins;
using TelmeRia.Slot.Slot.Slot280.Popups.StartFreeSpins;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SelectGame;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;
using Slots.Common.Helpers;
using XLog;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using static TelmeRia.Core.EventArgs.FreeSpins.Base;
using TelmeRia.Shared.Slot.Events;

namespace TelmeRia.Slot.Slot.Slot280.StateMachine.Workers.FreeSpins
{
  internal class Slot280FreeSpinsRetriggerWorker : IWorker
  {
    /// <summary>
    /// This is the only field, so the worker keeps no state between runs; running it again shows
    /// the popup again with whatever data the provider returns then.
    /// </summary>
    private readonly Slot280FreeSpinsController _freeSpinsController;

    public Slot280FreeSpinsRetriggerWorker(Slot280FreeSpinsController freeSpinsController) => _freeSpinsController = freeSpinsController;

    /// <summary>
    /// The task completes when the popup manager's OpenPopupAsync task completes; that call is made
    /// with BlockingActionCommandType.PopupActivated and receives this token.
    /// </summary>
    public Task DoWorkAsync(CancellationToken token) => _freeSpinsController.RetriggerFreeSpinsAsync(token);
  }
}
