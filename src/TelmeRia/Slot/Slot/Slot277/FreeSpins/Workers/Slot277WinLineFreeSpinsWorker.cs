/*
 * Plays the free-spin win-line presentation as a worker step: a win-line action of the free-spin
 * type is built by the factory and handed to the frame pulse to run.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers
{
    public class Slot277WinLineFreeSpinsWorker : IWorker
    {
        private readonly WinLineActionFactory _winLineActionFactory;
        private readonly IFramePulse _framePulse;

        public Slot277WinLineFreeSpinsWorker(WinLineActionFactory winLineActionFactory, IFramePulse framePulse)
        {
            _winLineActionFactory = winLineActionFactory;
            _framePulse = framePulse;
        }

        /// <summary>
        /// The pulse's task is returned as this worker's task, so the caller sees the same
        /// completion, failure or cancellation that the pulse reports.
        /// </summary>
        public Task DoWorkAsync(CancellationToken token)
        {
            var action = _winLineActionFactory.Create(WinLineActionType.FreeSpin);
            // The win-line action runs on the frame pulse and can be stopped with the token.
            return _framePulse.StartActionSafeAsync(action, token);
        }
    }
}
