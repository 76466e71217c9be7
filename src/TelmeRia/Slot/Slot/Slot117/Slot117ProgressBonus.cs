/*
 * Runs the progress bonus round. Run checks the current stage's cancellation, announces that a
 * popup is open, then builds the pick popup. The pick popup's win callback is wired to
 * CreateWinPopup, so the pick popup's finish sequence opens the summary popup. One popup
 * controller shows both popups, and Run awaits only the pick popup before reading its result.
 */
using TelmeRia.Shared.Slot.Components.PopupsComponents.Scatter;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot117;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;
using System;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot117
{
    /// <summary>
    /// Progress bonus with id 2: shows the pick popup and returns the prize it produced.
    /// </summary>
    class Slot117ProgressBonus : ProgressBonus
    {
        private readonly IStageHolder _stageHolder;

        private const string MiniGamePopupPath =
            "slot/popups/progressbar/multiplayer/scene.object";

        private readonly SlotPopupController _popupController;

        public Slot117ProgressBonus(IEventAggregator eventAggregator, IStageHolder stageHolder)
            :base(eventAggregator)
        {
            _stageHolder = stageHolder;
            _popupController = new SlotPopupController(eventAggregator);
            WithBonusId(2);
        }

        private ScatterMinigamePopupV3 CreateScatterPopup(SpinResult spinResult)
        {
            // The win callback is attached first, then PostInitialize hands over the requestor and
            // the spin result, which fills the pool text.
            var scatterPopup = UiControlFactory.CreateAndInitialize<Slot117MinigamePopup>(MiniGamePopupPath)
                .WithWinPopup(CreateWinPopup);
            scatterPopup.PostInitialize(this.MiniGameRequestor, spinResult);
            return scatterPopup;
        }

        private void CreateWinPopup(double multiplier, double progressivePrize, double winAmount)
        {
            // The arguments are passed as multiplier, prize and pool; the summary turns them into
            // the "pool X multiplier=prize" formula.
            var popup = UiControlFactory.CreateAndInitialize<Slot117ProgressBonusWinPopup>()
                .WithParams(multiplier, progressivePrize, winAmount);
            // This call is not awaited, so the callback returns while the summary is still
            // showing.
            _popupController.ShowAsyncV3(popup);
        }

        public override async Task<ProgressBonusResult> Run(SpinResult spinResult)
        {
            // A cancelled stage skips the popup and returns an empty result.
            if (_stageHolder.CurrentStage.StageCancellationToken.IsCancellationRequested)
            {
                return new ProgressBonusResult();
            }

            EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>();

            var scatterPopup = CreateScatterPopup(spinResult);
            // Awaiting here holds Run until the pick popup closes, so MiniGameResult is read only
            // after the pick has finished.
            await _popupController.ShowAsyncV3(scatterPopup);

            // A popup closed without a result gives a prize of 0.
            return new ProgressBonusResult
            {
                ProgressivePrize = scatterPopup.MiniGameResult?.ProgressivePrize ?? 0
            };
        }
    }
}
