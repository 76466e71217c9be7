/*
 * Wraps the win in an EndReSpinDto and returns the popup manager's task for the respins end popup,
 * under the respin blocking command. The caller's token is passed on, and awaiting the returned
 * task tells the caller when the popup is done.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Slots.Common.BlockingAction;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.RespinsSlot.End.Popups;

namespace TelmeRia.Shared.Slot.RespinsSlot.End.Controllers
{
    /// <summary>
    /// Opens the respins end popup with the win it is given.
    /// </summary>
    public class ReSpinsEndController : IReSpinsEndController
    {
        private readonly IMachineOpenPopupManager _popupManager;

        public ReSpinsEndController(IMachineOpenPopupManager popupManager)
        {
            _popupManager = popupManager;
        }

        public Task ShowPopupAsync(double winAmount, CancellationToken token)
        {
            return _popupManager.OpenPopupAsync<ReSpinsEndPopupController, EndReSpinDto, Unit>(
                new EndReSpinDto(winAmount), token, BlockingActionCommandType.RespinCommand);
        }
    }
}
