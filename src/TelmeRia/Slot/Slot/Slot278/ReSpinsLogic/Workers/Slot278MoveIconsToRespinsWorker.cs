/*
 * A worker step that delegates entirely to the icons move controller. It returns the
 * PrepareIconsForMovingAsync task, so the chain waits on it and the token reaches it.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using Controllers;

    public class Slot278MoveIconsToRespinsWorker : IWorker
    {
        private readonly Slot278IconsMoveController _controller;

        public Slot278MoveIconsToRespinsWorker(Slot278IconsMoveController controller)
        {
            _controller = controller;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            return _controller.PrepareIconsForMovingAsync(token);
        }
    }
}
