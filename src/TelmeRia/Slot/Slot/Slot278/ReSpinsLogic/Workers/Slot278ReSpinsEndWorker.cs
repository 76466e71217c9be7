/*
 * Tears down the respin presentation and returns to the regular slot, then shows the end popup and
 * notifies the rest of the game. Before the popup appears, the reels, grid and panel are hidden,
 * slot icons are randomised for the regular mode, and the slot switcher is set to index 0. The
 * popup is filled from the free-spins end data and the current response. After it returns, an End
 * message is sent, SetLastBet is called and the jackpot data is refreshed.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using System.Threading;
    using System.Threading.Tasks;
    using Components.PopupsComponents;
    using Controllers;
    using Events.RespinEvents;
    using Shared.Slot.AverageBet;
    using Shared.Slot.Components.Jackpot;
    using Shared.Slot.WorkersInfra.Workers;
    using Core.ReelNetAPI;
    using FreeSpinsLogic.End.Data;
    using MultiEngine.SlotSwitch;
    using Slot253.Respin;
    using Slots.Common;
    using UI;

    public class Slot278ReSpinsEndWorker : IWorker
    {
        /// <summary>
        /// This mode id is passed to RandomizeSlotIcons for the regular game.
        /// </summary>
        private const int RegularSpinModeId = 0;
        /// <summary>
        /// Compared with the response's ReSpinModeId to decide whether the popup shows the super
        /// state.
        /// </summary>
        private const int SuperReSpinModeId = 1;
        private readonly ISlotSwitcher _slotSwitcher;
        private readonly IRespinPanelController _respinPanel;
        private readonly Slot278RespinReelsController _reels;
        private readonly Slot278PrizeGridController _grid;
        private readonly Slot278IconReplaceController _replacer;
        private readonly Slot278FreeSpinsEndDataProvider _data;
        private readonly IEventAggregator _eventAggregator;
        private readonly IAverageBetController _averageBetController;
        private readonly IJackpotDataProvider _jackpotDataProvider;
        private readonly SlotStagePopupController _controller;
        private readonly IResponseProvider<SpinResponse> _response;

        public Slot278ReSpinsEndWorker(
            SlotStagePopupController controller,
            IResponseProvider<SpinResponse> response,
            IRespinPanelController respinPanel,
            ISlotSwitcher slotSwitcher,
            Slot278RespinReelsController reels,
            Slot278PrizeGridController grid,
            Slot278IconReplaceController replacer,
            Slot278FreeSpinsEndDataProvider data,
            IEventAggregator eventAggregator,
            IAverageBetController averageBetController,
            IJackpotDataProvider jackpotDataProvider)
        {
            _respinPanel = respinPanel;
            _slotSwitcher = slotSwitcher;
            _controller = controller;
            _replacer = replacer;
            _response = response;
            _reels = reels;
            _grid = grid;
            _data = data;
            _eventAggregator = eventAggregator;
            _averageBetController = averageBetController;
            _jackpotDataProvider = jackpotDataProvider;
        }
        
        public async Task DoWorkAsync(CancellationToken token)
        {
            _reels.Hide();
            _grid.RemoveGrid();
            _respinPanel.Hide();
            _replacer.RandomizeSlotIcons(RegularSpinModeId);
            _slotSwitcher.Switch(0);
            var dto = _data.GetData();
            // Progress and denomination are set before Init, which posts win or lose;
            // SetSuperState runs last and posts only in super mode.
            await _controller.ShowNewPopupV3Async<Slot278EndReSpinsPopup>(p =>
            {
                p.SetProgressRemaining(dto.ProgressRemaining);
                p.SetDenominationEnabled(dto.IsDenominationEnabled);
                p.Init(_response.Current.CollapsingWinAmount);
                p.SetSuperState(_response.Current.ReSpinModeId == SuperReSpinModeId);
            }, token);
            // These calls run only after the awaited popup call has returned.
            _eventAggregator.SendMessage<End>();
            _averageBetController.SetLastBet();
            _jackpotDataProvider.Update();
        }
    }
}
