/*
 * Wheel-of-fortune bonus built on the Slot134 bonus. It uses a config with no coin multipliers and
 * applies the given id list. It turns a scatter response into a progress result made from the
 * chosen scatter info and the response's total win. It also creates this slot's own wheel popup
 * asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot134.Scatter;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot164.Scatter
{
    internal class Slot164WheelOfFortuneBonus : Slot134WheelOfFortuneBonus
    {
        public Slot164WheelOfFortuneBonus(IEventAggregator eventAggregator, List<int> ids) : base(eventAggregator, new Slot164FakeWheelOfFortuneConfig())
        {
            WithIds(ids);
        }

        protected override ProgressBonusResult GetSlotBonusResult(ScatterResponse response)
        {
            // Choose indexes ScatterInfos, so an out-of-range Choose throws instead of producing a
            // result.
            var scatterInfo = response.ScatterInfos[response.Choose];

            return new ProgressBonusResult
            {
                ScatterInfo = scatterInfo,
                ProgressivePrize = response.TotalWin
            };
        }

        protected override async Task<IWheelOfFortunePopup> CreateScatterPopupAsync()
        {
            return await UiControlFactory.CreateAndInitializeAsync<Slot164WheelOfFortunePopup>(CancellationToken);
        }
    }
}
