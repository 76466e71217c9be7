/*
 * Runs the wheel-of-fortune bonus through the shared Slot134 flow. It swaps in its own popup and
 * builds the bonus result from the server's scatter response. The chosen scatter entry gets its
 * free-spin multiplier from the config table, indexed by the player's inner choice.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot134.Scatter;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot141.Scatter;

internal class Slot141WheelOfFortuneBonus : Slot134WheelOfFortuneBonus
{
    private readonly Slot141Config _config;

    public Slot141WheelOfFortuneBonus(IEventAggregator eventAggregator, Slot141Config slotConfig, List<int> bonusIds) : base(eventAggregator, slotConfig)
    {
        _config = slotConfig;
        BonusIds = bonusIds;
    }

    protected override async Task<IWheelOfFortunePopup> CreateScatterPopupAsync()
    {
        return await UiControlFactory.CreateAndInitializeAsync<Slot141WheelOfFortunePopup>(CancellationToken);
    }

    /// <summary>
    /// response.Choose selects the scatter entry and response.InnerChoice indexes Multipliers, so
    /// an InnerChoice of 2 takes Multipliers[2]. The scatter info object from the response is
    /// changed in place. The whole TotalWin becomes the progressive prize.
    /// </summary>
    protected override ProgressBonusResult GetSlotBonusResult(ScatterResponse response)
    {
        var scatterInfo = response.ScatterInfos[response.Choose];
        scatterInfo.FreeSpinsMultiplier = _config.Multipliers[response.InnerChoice];

        return new ProgressBonusResult
        {
            ScatterInfo = scatterInfo,
            ProgressivePrize = response.TotalWin,
        };
    }
}
