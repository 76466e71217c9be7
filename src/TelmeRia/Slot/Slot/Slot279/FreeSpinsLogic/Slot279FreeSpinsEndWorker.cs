/*
 * Ends a free-spins round for slot 279. It stores the last bet, clears the drawn win lines, waits
 * for the end popup, and then puts back the regular background. The free-spins module binds it by
 * name to the "EndOfFreeSpins" state machine controller.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot278.Background;
using TelmeRia.Core.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic
{
    public class Slot279FreeSpinsEndWorker : IWorker
    {
        private readonly IFreeSpinsEndController _fsController;
        private readonly IReelsLinesObject _lineRenderer;
        private readonly IAverageBetController _averageBetController;
        private readonly Slot278BackgroundController _backgroundController;

        public Slot279FreeSpinsEndWorker(IFreeSpinsEndController fsController, 
            IReelsLinesObject lineRenderer,
            IAverageBetController averageBetController, 
            Slot278BackgroundController backgroundController)
        {
            _fsController = fsController;
            _lineRenderer = lineRenderer;
            _averageBetController = averageBetController;
            _backgroundController = backgroundController;
        }

        public async Task DoWorkAsync(CancellationToken token)
        {
            _averageBetController.SetLastBet();
            _lineRenderer.DrawableLines.Clear();
            // The background switch waits on this popup, so if the awaited task faults or is
            // cancelled, the regular background is not restored here.
            await _fsController.ShowPopupAsync(token);
            _backgroundController.ShowRegularBackground();
        }
    }
}
