using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.BlockingAction;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.RespinsSlot.Start.Popups;

namespace TelmeRia.Shared.Slot.RespinsSlot.Start.Controllers
{
    /// <summary>
    /// Opens the respins start popup, in its default state, with the respins the current spin gives
    /// (as the machines' own start popups take them: the same count twice).
    /// </summary>
    public class ReSpinsStartController : IReSpinsStartController
    {
        private readonly IMachineOpenPopupManager _popupManager;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public ReSpinsStartController(IMachineOpenPopupManager popupManager, IResponseProvider<SpinResponse> responseProvider)
        {
            _popupManager = popupManager;
            _responseProvider = responseProvider;
        }

        public Task ShowPopupAsync(CancellationToken token)
        {
            var reSpins = _responseProvider.Current.ReSpinCount;
            return _popupManager.OpenPopupAsync<ReSpinsStartPopupController, StartReSpinDto, Unit>(
                new StartReSpinDto(reSpins, reSpins), token, BlockingActionCommandType.RespinCommand);
        }
    }
}
