/*
 * Worker that opens the respins end popup with the total respin payout and waits for the popup to
 * finish before returning.
 */
using System.Threading;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.RespinsSlot.End.Popups;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot287.ReSpins;
using Monosyne;
using Slots.Common.BlockingAction;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287EndRespinPopupWorker : IWorker
{
    private readonly IMachineOpenPopupManager _popupManager;
    private readonly Slot287RespinWinDataProvider _dataProvider;

    public Slot287EndRespinPopupWorker(IMachineOpenPopupManager popupManager, Slot287RespinWinDataProvider dataProvider)
    {
        _popupManager = popupManager;
        _dataProvider = dataProvider;
    }

    public async global::System.Threading.Tasks.Task DoWorkAsync(CancellationToken token)
    {
        // The popup amount includes the jackpot: for a respin win of 500 and a jackpot win of 200,
        // the DTO gets 700.
        EndReSpinDto dto = new EndReSpinDto(_dataProvider.GetRespinWin() + _dataProvider.GetJackpotWin());
        // The Unit result is discarded; only completion matters here.
        await _popupManager.OpenPopupAsync<ReSpinsEndPopupController, EndReSpinDto, Unit>(dto, token, BlockingActionCommandType.RespinCommand, true);
    }
}
