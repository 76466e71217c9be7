/*
 * Worker that opens the respins start popup with the respin count from the current response. It
 * chooses between two text keys based on the state of the global progress meter.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.RespinsSlot.Start.Popups;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Slot.Slot287.Config;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

public class Slot287StartRespinPopupWorker : IWorker
{
    private readonly IMachineOpenPopupManager _popupManager;
    private readonly IResponseProvider<SpinResponse> _response;
    private readonly Slot287CommonConfig _config;

    public Slot287StartRespinPopupWorker(IMachineOpenPopupManager popupManager, IResponseProvider<SpinResponse> response, Slot287CommonConfig config)
    {
        _popupManager = popupManager;
        _response = response;
        _config = config;
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        // The key is respins_super only when progress equals ProgressMaxSize exactly: with a
        // maximum of 10, a progress of 10 gives respins_super and 9 gives respins.
        string text = ((_response.Current.GetProgressValue(_config.GlobalProgressId) != _config.ProgressMaxSize) ? "respins" : "respins_super");
        // The same count fills two DTO arguments, and the same key fills two more.
        StartReSpinDto dto = new StartReSpinDto(_response.Current.ReSpinCount, _response.Current.ReSpinCount, text, text);
        return _popupManager.OpenPopupAsync<ReSpinsStartPopupController, StartReSpinDto, Unit>(dto, token, BlockingActionCommandType.RespinCommand, true);
    }
}
