/*
 * Plays the GivePrizePage win-line action through the frame pulse and, once it finishes, clears
 * the renderer's drawable lines so no win lines remain drawn.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using Monosyne;
    using Actions.Lines;
    using Core.ReelsSceneObjects;
    using Monosyne.Ext;

    public class Slot278ScatterWinLinesWorker : IWorker
    {
        private readonly IFramePulse _framePulse;
        private readonly IReelsLinesObject _lineRenderer;
        private readonly WinLineActionFactory _actionFactory;

        public Slot278ScatterWinLinesWorker(
            WinLineActionFactory actionFactory,
            IFramePulse framePulse,
            IReelsLinesObject lineRenderer)
        {
            _framePulse = framePulse;
            _lineRenderer = lineRenderer;
            _actionFactory = actionFactory;
        }
        
        public async Task DoWorkAsync(CancellationToken token)
        {
            await _framePulse.StartActionSafeAsync(_actionFactory.Create(WinLineActionType.GivePrizePage), token);
            // The lines are cleared only after the awaited action, so they stay in place while it
            // plays.
            _lineRenderer.DrawableLines.Clear();
        }
    }
}
