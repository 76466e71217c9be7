/*
 * Rebuilds the re-spin round's screen after a restart from stored state, with no entry animations.
 * DoWorkAsync runs its steps strictly one after another: it publishes the Start event, resets the
 * reels, sets the average bet and puts the footer into busy-spin. It then awaits grid creation,
 * fills the grid from the prize data provider and restores the grid and reels. The re-spin
 * background and the mode switch come last.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Background;
    using Controllers;
    using Slots.Common;
    using Shared.Slot.AverageBet;
    using Shared.Slot.WorkersInfra.Workers;
    using Events.RespinEvents;
    using MultiEngine.SlotSwitch;
    using TelmeRia.Slot.Footer;

    /// <summary>
    /// Restores the re-spin round after a restart, without the intro animations.
    /// </summary>
    public class Slot278ReSpinsRecoveryWorker : IWorker
    {
        /// <summary>
        /// Mode id handed to the slot switcher. The start worker switches with the same value 1, so
        /// the recovery and normal entry paths end in the same mode.
        /// </summary>
        private const int ReSpinModeId = 1;
        private readonly ISpinStopFooter _footer;
        private readonly Slot278RespinReelsController _reels;
        private readonly Slot278PrizeGridDataProvider _prizesProvider;
        private readonly Slot278ReSpinRecoveryReelsController _reelsRecoveryController;
        private readonly IAverageBetController _averageBetController;
        private readonly Slot278BackgroundController _background;
        private readonly Slot278PrizeGridController _grid;
        private readonly IEventPublisher _eventPublisher;
        private readonly ISlotSwitcher _slotSwitcher;

        public Slot278ReSpinsRecoveryWorker(
            ISlotSwitcher slotSwitcher,
            ISpinStopFooter footer,
            Slot278RespinReelsController reels,
            Slot278PrizeGridController grid,
            Slot278BackgroundController background,
            Slot278PrizeGridDataProvider prizesProvider,
            Slot278ReSpinRecoveryReelsController reelsRecoveryController,
            IAverageBetController averageBetController,
            IEventPublisher eventPublisher)
        {
            _grid = grid;
            _reels = reels;
            _footer = footer;
            _background = background;
            _slotSwitcher = slotSwitcher;
            _prizesProvider = prizesProvider;
            _reelsRecoveryController = reelsRecoveryController;
            _averageBetController = averageBetController;
            _eventPublisher = eventPublisher;
        }
        
        /// <summary>
        /// The token reaches only grid creation. A cancel there leaves the Start event, reel reset,
        /// average bet and footer state already applied, and the remaining restore steps do not
        /// run.
        /// </summary>
        public async Task DoWorkAsync(CancellationToken token)
        {
            _eventPublisher.SendMessage<Start>();
            // The reels are blanked first, and the grid and reels are restored afterwards on top
            // of them.
            _reelsRecoveryController.RestoreReels();
            _averageBetController.SetAverageBet();
            _footer.ToBusySpin();
            // The grid has to exist before SetGridValues and Restore below can act on it, so this
            // call is awaited before they run.
            await _grid.CreateGridAsync(token);
            // Placed values come from stored grid data, with no fresh icons to animate.
            _grid.SetGridValues(_prizesProvider.GetGridData(), new List<PrizeGridItemData>());
            // Restore runs after the values are set, so the rebuilt grid shows the stored prizes.
            _grid.Restore();
            _reels.Restore();
            _background.ShowRespinBackground();
            // The switch comes last, after the views are rebuilt.
            _slotSwitcher.Switch(ReSpinModeId);
        }
    }
}
