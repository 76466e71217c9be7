/*
 * Runs the Slot177 wheel-of-fortune bonus. ShowAsync fetches the scatter response from the server
 * before the popup opens. Run then waits for the start button, spins the wheel to the server's
 * result, closes the popup and builds the bonus result from the chosen scatter info. The response
 * is cached in _response, which TotalBet, Multipliers, the spin and the result all read, so
 * ShowAsync must finish before any of them is used.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;
using Slots.Common.UI;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot134.Scatter;

namespace TelmeRia.Slot.Slot.Slot177.Scatter
{
    internal class Slot177WheelOfFortuneBonus : Slot134WheelOfFortuneBonus
    {
        private ScatterResponse _response;

        /// <summary>
        /// When the jackpot was won, the base class receives a bet of 1 instead of the real total
        /// bet.
        /// </summary>
        protected override long TotalBet => _response.JackpotWon ? 1 : base.TotalBet;

        /// <summary>
        /// One multiplier per scatter info, in the order the server sent them, each cast to float.
        /// </summary>
        protected override float[] Multipliers =>
            _response.ScatterInfos.Select(info => (float) info.ProgressiveMultiplier).ToArray();

        public Slot177WheelOfFortuneBonus(
            IEventAggregator eventAggregator,
            IWheelOfFortuneConfig slotConfig,
            List<int> bonusIds
        ) : base(eventAggregator, slotConfig)
        {
            BonusIds = bonusIds;
        }

        public override async Task ShowAsync()
        {
            _response = await MiniGameRequestor.SendScatterRequestAsync(0);
            // A missing response or a missing scatter list aborts the show with
            // OperationCanceledException, so an empty wheel never opens.
            if (_response?.ScatterInfos == null)
                throw new System.OperationCanceledException("Server scatter response is null!");
            
            await base.ShowAsync();
        }

        public override async Task<ProgressBonusResult> Run(SpinResult spinResult)
        {
            var awaiter = new TaskCompletionSource();

            ((Slot177WheelOfFortunePopup) Popup).StartButtonClicked += () => OnStartClicked(awaiter);
            // Completes when OnStartClicked finishes, whether the spin ran to the end or was
            // cancelled.
            await awaiter.Task;
            
            Popup.Close();

            return GetSlotBonusResult(_response);
        }

        private async void OnStartClicked(TaskCompletionSource awaiter)
        {
            try
            {
                await Popup.StartRotateAsync();
                await Popup.StopRotateAsync(_response);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                // Set in finally, so Run resumes and closes the popup even when the rotation is
                // cancelled.
                awaiter.SetResult();
            }
        }

        protected override async Task<IWheelOfFortunePopup> CreateScatterPopupAsync()
        {
            return await UiControlFactory.CreateAndInitializeAsync<Slot177WheelOfFortunePopup>(CancellationToken);
        }

        protected override ProgressBonusResult GetSlotBonusResult(ScatterResponse response)
        {
            // Choose indexes into ScatterInfos; for example, Choose 2 picks the third info.
            var scatterInfo = response.ScatterInfos[response.Choose];
            
            return new ProgressBonusResult
            {
                ScatterInfo = scatterInfo,
                ProgressivePrize = response.ProgressivePrize,
                IsJackpotWon = response.JackpotWon
            };
        }
    }
}
