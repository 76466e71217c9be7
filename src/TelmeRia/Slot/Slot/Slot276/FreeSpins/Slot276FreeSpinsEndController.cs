/*
 * Opens the free-spins end popup and then announces that it has closed. It builds an
 * EndFreeSpinDto from the current response's FreeSpinsAmount and freeSpinModeId plus the count
 * read by Slot276EndFreeSpinsDataProvider. It picks the dynamic-assets popup controller when
 * IsPreloadingCompleted holds, or the standard controller otherwise. It awaits the popup and then
 * sends PopupIsClosed.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Controllers;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using Monosyne;
using Slots.Common;
using Slots.Common.BlockingAction;

namespace TelmeRia.Slot.Slot.Slot276.FreeSpins; 

public class Slot276FreeSpinsEndController : IFreeSpinsEndController
{
    private readonly IMachineOpenPopupManager _machineOpenPopupManager;
    private readonly Slot276EndFreeSpinsDataProvider _freeSpinsDataProvider;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly IEventAggregator _eventAggregator;
    private readonly ICondition _isDynamicPreloadingCompleted;

    public Slot276FreeSpinsEndController(IMachineOpenPopupManager machineOpenPopupManager, 
        Slot276EndFreeSpinsDataProvider freeSpinsDataProvider, IEventAggregator eventAggregator, 
        IResponseProvider<SpinResponse> responseProvider, IConditionProvider conditionProvider)
    {
        _machineOpenPopupManager = machineOpenPopupManager;
        _freeSpinsDataProvider = freeSpinsDataProvider;
        _eventAggregator = eventAggregator;
        _responseProvider = responseProvider;
        _isDynamicPreloadingCompleted = conditionProvider.GetCondition<ICondition>("IsPreloadingCompleted");
    }
    
    public async Task ShowPopupAsync(CancellationToken token)
    {
        // Current is read once here for the amount and mode id; the count is read separately
        // through the data provider.
        var response = _responseProvider.Current;
        var endFreeSpinDto = new EndFreeSpinDto(response.FreeSpinsAmount, 
            _freeSpinsDataProvider.GetFreeSpinsCount(), response.freeSpinModeId);
        // The condition is checked on each call, so the chosen controller can differ between
        // rounds. Both branches pass the same DTO, token, FreeSpinsEndPopup blocking type and true
        // flag.
        await (_isDynamicPreloadingCompleted.IsSatisfied() 
            ? _machineOpenPopupManager.OpenPopupAsync<FreeSpinsEndPopupDynamicAssetsController,
                EndFreeSpinDto, Unit>(endFreeSpinDto, token, BlockingActionCommandType.FreeSpinsEndPopup, true)
            : _machineOpenPopupManager.OpenPopupAsync<FreeSpinsEndPopupController, EndFreeSpinDto, Unit>(endFreeSpinDto, 
                token, BlockingActionCommandType.FreeSpinsEndPopup, true));
        
        // Sent only after the popup task completes. If the await throws, no PopupIsClosed message
        // is sent.
        _eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
    }
}
