/*
 * Shows the respin start, respin end and jackpot popups through the stage popup controller. Their
 * data comes from the current spin response and the jackpot data provider. Each Show method
 * returns the popup task, so callers can await it with their own cancellation token.
 * GetJackpotPopupAction wraps the jackpot popup as an interval action.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.Start.V3;
using TelmeRia.Core.Actions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Slot.Slot253.Jackpot;
using TelmeRia.Slot.Slot.Slot253.Respin;
using Monosyne.Actions.Interval;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot269.Respin
{
    public class Slot269RespinPopupController : ISlot269RespinPopupController
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly SlotStagePopupController _popupController;
        private readonly IJackpotDataProvider _dataProvider;
        private readonly IStageHolder _stage;

        /// <summary>
        /// Read on each access, so it always reflects whichever stage is current at that moment.
        /// </summary>
        private CancellationToken Token => _stage.CurrentStage.StageCancellationToken;

        public Slot269RespinPopupController(
            IResponseProvider<SpinResponse> responseProvider,
            IJackpotDataProvider dataProvider,
            SlotStagePopupController popupController,
            IStageHolder stage)
        {
            _responseProvider = responseProvider;
            _popupController = popupController;
            _dataProvider = dataProvider;
            _stage = stage;
        }

        public Task ShowStartPopupAsync(CancellationToken token)
        {
            // The respin count is read once, before the popup is created, and passed as both Init
            // arguments.
            var spinCount = _responseProvider.Current.ReSpinCount;
            return _popupController.ShowNewPopupV3Async<StartReSpinPopup>(
                p => p.Init(spinCount, spinCount),
                token);
        }

        public Task ShowFinishPopupAsync(CancellationToken token)
        {
            // True when the current response reports any free spins. The popup receives it
            // alongside the win amount.
            var isFreeOnSpins = _responseProvider.Current.TotalFreeSpins > 0;
            var winAmount = _responseProvider.Current.WinAmount;
            return _popupController.ShowNewPopupV3Async<Slot253EndReSpinsPopup>(
                p => p.Init(winAmount, isFreeOnSpins),
                token);
        }

        public Task ShowJackpotPopupAsync(int jackpotId, CancellationToken token)
        {
            // The amount is read when this method is called, not when the popup appears.
            var jackpotAmount = _dataProvider.GetJackpotItemById(jackpotId).WinAmount;

            return _popupController.ShowNewPopupV3Async<Slot253JackpotPopup>(p =>
            {
                p.SetJackpot(jackpotId);
                p.SetWinAmount(jackpotAmount);
            }, token);
        }

        public AbstractIntervalAction GetJackpotPopupAction(int jackpotId)
        {
            // Token is captured when the action is built. It therefore belongs to the stage
            // current at that time, not the stage current when the action runs.
            return new LazyTaskAction(t => ShowJackpotPopupAsync(jackpotId, t), Token);
        }
    }
}
