/*
 * Runs the Slot180 progress bonus as a popup. Run(averageBet) builds and shows the popup, then
 * completes once the popup reports a finished pick, carrying its selection and total win.
 * ShowFinishPopupAsync must come after that call, since it uses the popup and close task stored
 * there. It returns only after the close task handed out with the show event completes, and this
 * class never completes that task itself.
 */
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.ScatterGameSelector;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot180.ProgressPanel
{
    internal partial class Slot180ProgressBonus : TelmeRia.Slot.Components.ProgressPanel.ProgressBonus
    {
        private TaskCompletionSource<bool> _bonusPopupCloseTcs;
        private Slot180ScatterPopup _popup;
        public Slot180ProgressBonus(IEventAggregator eventAggregator, int minigameId) : base(eventAggregator)
        {
            WithBonusId(minigameId);
        }

        /// <summary>
        /// The spin-result entry point shows nothing and returns an empty result; the bonus is
        /// driven through Run(averageBet) instead.
        /// </summary>
        public override Task<ProgressBonusResult> Run(Slots.Common.API.Model.Machine.SpinResult spinResult)
        {
            return Task.FromResult(new ProgressBonusResult());
        }

        public async Task<ProgressBonusResult> Run(double averageBet)
        {
            _popup = CreatePopup(averageBet);
            _popup.Initialize();
            var result = new ProgressBonusResult();
            _bonusPopupCloseTcs = new TaskCompletionSource<bool>();
            var itemClickedTcs = new TaskCompletionSource<bool>();
            EventAggregator.SendMessage(new SlotEvents.ShowPopupV3Event(_popup.Scene, _bonusPopupCloseTcs));
            _popup.Finished += e =>
            {
                result.ScatterInfo = e.SelectedInfo;
                // Win and ProgressivePrize both take the popup's total win.
                result.Win = e.TotalWin;
                result.ProgressivePrize = e.TotalWin;
                itemClickedTcs.SetResult(true);
            };
            await itemClickedTcs.Task;
            return result;
        }

        public async Task ShowFinishPopupAsync()
        {
            await _popup.ShowFinishPopupAsync();
            await _bonusPopupCloseTcs.Task;
        }
    }
}
