/*
 * Worker that opens the respins info popup only when the global progress meter has reached its top
 * value in a game with no free spins. When it opens the popup, it waits for the popup before
 * finishing.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.RespinsSlot.Info.Popups;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot287.Config;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287ShowInfoPopupWorker : IWorker
{
    private readonly IResponseProvider<SpinResponse> _spinResponse;
    private readonly IMachineOpenPopupManager _popupManager;
    private readonly Slot287CommonConfig _commonConfig;

    public Slot287ShowInfoPopupWorker(IMachineOpenPopupManager popupManager, IResponseProvider<SpinResponse> spinResponse, Slot287CommonConfig commonConfig)
    {
        _spinResponse = spinResponse;
        _commonConfig = commonConfig;
        _popupManager = popupManager;
    }

    public async global::System.Threading.Tasks.Task DoWorkAsync(CancellationToken token)
    {
        // Both conditions must hold. With a ProgressTop of 10, a progress of 10 and zero
        // TotalFreeSpins opens the popup. A progress of 9, or any free spins, skips it, and the
        // task completes without showing anything.
        if (_spinResponse.Current.GetProgressValue(_commonConfig.GlobalProgressId) == _commonConfig.ProgressTop && _spinResponse.Current.TotalFreeSpins == 0)
        {
            InfoReSpinDto dto = new InfoReSpinDto();
            await _popupManager.OpenPopupAsync<ReSpinsInfoPopupController, InfoReSpinDto, Unit>(dto, token, BlockingActionCommandType.RespinCommand, true);
        }
    }
}
