/*
 * At game start, reads the spin response and stores the mode it gives in the injected mode holder.
 * It doesn't switch the scene or the icons, so a later step must apply the stored mode. The work
 * is synchronous and returns a completed task.
 */
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

using System.Threading;
using System.Threading.Tasks;

using XLog;

namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher.Workers
{
    internal class Slot280SetBaseGameModeWorker : IWorker
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("Slot280SetBaseGameModeWorker");

        private readonly ISlot280SlotModeHolder _slotModeHolder;
        private readonly IStartGameResponseProvider _startGameResponseProvider;

        public Slot280SetBaseGameModeWorker(ISlot280SlotModeHolder slotModeHolder, IStartGameResponseProvider startGameResponseProvider)
        {
            _slotModeHolder = slotModeHolder;
            _startGameResponseProvider = startGameResponseProvider;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            var response = _startGameResponseProvider.Response.SpinResponse;

            var mode = _slotModeHolder.GetModeFromServerResponse(response);
            // The derived mode is logged before it is stored, because the holder's setter may
            // silently reject it.
            Log.Info($"Mode from server = {mode}");

            _slotModeHolder.CurrentMode = mode;

            return Task.CompletedTask;
        }
    }
}
