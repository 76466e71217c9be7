using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.BigWin;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.MegaWin;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Popups.MegaWin;
using Monosyne;
using Slots.Common.BlockingAction;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents
{
    /// <summary>
    /// Opens the big or the mega win popup when a machine's own flow asks for it (a wheel's prize,
    /// say), the same popups ExtraWinController opens for a spin's win type, with no feature check:
    /// the caller has decided already.
    /// </summary>
    public class ManualExtraWinController : IManualExtraWinController
    {
        private readonly IMachineOpenPopupManager _popupManager;

        public ManualExtraWinController(IMachineOpenPopupManager popupManager)
        {
            _popupManager = popupManager;
        }

        public Task ProcessBigWinAsync()
        {
            return _popupManager.OpenPopupAsync<ShowExtraWinPopupController<BigWinPopup>, Unit, Unit>(
                Unit.Nothing, CancellationToken.None, BlockingActionCommandType.BigWin, false);
        }

        public Task ProcessMegaWinAsync()
        {
            return _popupManager.OpenPopupAsync<ShowExtraWinPopupController<MegaWinPopup>, Unit, Unit>(
                Unit.Nothing, CancellationToken.None, BlockingActionCommandType.MegaWin, false);
        }
    }
}
