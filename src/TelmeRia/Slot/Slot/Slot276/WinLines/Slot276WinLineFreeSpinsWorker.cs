/*
 * Runs a free-spin win line action on the frame pulse as an awaitable task wrapped so the token
 * can cancel the wait. On each call the action is requested from the factory for the FreeSpin
 * kind, the same type Slot276FreeSpinWinLineActionProvider reports.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Monosyne.Ext;
using Core.Utils;
using Slots.Common.Helpers;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Lines;

namespace TelmeRia.Slot.Slot.Slot276.WinLines
{
    public class Slot276WinLineFreeSpinsWorker : IWorker
    {
        private readonly WinLineActionFactory _winLineActionFactory;
        private readonly Monosyne.IFramePulse _framePulse;
        public Slot276WinLineFreeSpinsWorker(WinLineActionFactory winLineActionFactory, Monosyne.IFramePulse framePulse)
        {
            _winLineActionFactory = winLineActionFactory;
            _framePulse = framePulse;
        }
        public Task DoWorkAsync(CancellationToken token)
        {
            return _framePulse.StartActionAsync(_winLineActionFactory.Create(WinLineActionType.FreeSpin), token).WithCancellation(token);
        }
    }
}
