/*
 * Plays every winning line at once through the frame pulse, then empties the line renderer's
 * drawable list so no lines stay drawn after the action ends.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Actions.Lines;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic
{
    public class Slot278FreeSpinsWinLinesWorker : IWorker
    {
        private readonly WinLineActionFactory _actionFactory;
        private readonly IFramePulse _framePulse;
        private readonly IReelsLinesObject _lineRenderer;

        public Slot278FreeSpinsWinLinesWorker(WinLineActionFactory actionFactory, IFramePulse framePulse, IReelsLinesObject lineRenderer)
        {
            _actionFactory = actionFactory;
            _framePulse = framePulse;
            _lineRenderer = lineRenderer;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            await _framePulse.StartActionSafeAsync(_actionFactory.Create(WinLineActionType.PlayAllLinesSimultaneously), token);
            // The clear runs only after the await returns; if the awaited call throws, the list
            // keeps its lines.
            _lineRenderer.DrawableLines.Clear();
        }
    }
}
