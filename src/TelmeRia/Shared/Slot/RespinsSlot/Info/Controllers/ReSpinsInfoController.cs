/*
 * Opens the respins info popup with empty data under the respin blocking command and returns the
 * manager's task for the caller to await. The token is passed on unchanged, and nothing from the
 * spin response is shown.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.BlockingAction;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.RespinsSlot.Info.Popups;

namespace TelmeRia.Shared.Slot.RespinsSlot.Info.Controllers
{
    /// <summary>
    /// Opens the respins info popup.
    /// </summary>
    public class ReSpinsInfoController : IReSpinsInfoController
    {
        private readonly IMachineOpenPopupManager _popupManager;

        public ReSpinsInfoController(IMachineOpenPopupManager popupManager)
        {
            _popupManager = popupManager;
        }

        public Task ShowPopupAsync(CancellationToken token)
        {
            return _popupManager.OpenPopupAsync<ReSpinsInfoPopupController, InfoReSpinDto, Unit>(
                new InfoReSpinDto(), token, BlockingActionCommandType.RespinCommand);
        }
    }
}
