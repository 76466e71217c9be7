/*
 * At game start, reads the spin response from the start game response and derives a mode from it
 * with the injected mode holder. It then switches to that base game mode and shows the select game
 * button. All of this runs synchronously, so it returns a completed task and never checks the
 * token.
 */
using TelmeRia.Slot.Slot.Slot280.SelectGame;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher.Workers
{
    internal class Slot280ActivateBaseGameModeWorker : IWorker
    {
        private readonly ISlot280SlotModeHolder _slotModeHolder;
        private readonly ISlot280SlotSwitcherController _slotSwitcher;
        private readonly Slot280SelectGameController _selectGameController;
        private readonly IStartGameResponseProvider _startGameResponseProvider;

        public Slot280ActivateBaseGameModeWorker(ISlot280SlotModeHolder slotModeHolder, ISlot280SlotSwitcherController slotSwitcher, Slot280SelectGameController selectGameController, IStartGameResponseProvider startGameResponseProvider)
        {
            _slotModeHolder = slotModeHolder;
            _slotSwitcher = slotSwitcher;
            _selectGameController = selectGameController;
            _startGameResponseProvider = startGameResponseProvider;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            var response = _startGameResponseProvider.Response.SpinResponse;
            // Which mapping is used depends on which holder is injected. The switcher controller
            // then stores the result in its own base game holder.
            var mode = _slotModeHolder.GetModeFromServerResponse(response);
            // The synchronous switch is used, so the reels change without waiting for any
            // animation before the button appears.
            _slotSwitcher.ActivateBaseGame(mode);
            _selectGameController.SetSelectGameButtonVisible(true);
            return Task.CompletedTask;
        }
    }
}
