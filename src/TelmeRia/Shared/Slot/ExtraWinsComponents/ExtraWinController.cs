/*
 * Chooses which standard extra-win popup to open for a win type and returns its task. Big Win and
 * Mega Win are each gated by their own messaging feature flag, while Super Win has no feature
 * check.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.BigWin;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.MegaWin;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.SuperWin;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Popups.MegaWin;
using Monosyne;
using Slots.Common.BlockingAction;
using Slots.Common.FeatureChecker;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents
{
    public class ExtraWinController : IExtraWinController
    {
        public ExtraWinController(IMachineOpenPopupManager popupManager, IFeaturesChecker featuresChecker)
        {
            _popupManager = popupManager;
            _featuresChecker = featuresChecker;
        }

        /// <summary>
        /// The checks run Big, Mega, then Super, and each passing check replaces the task before
        /// it; when more than one passes, the returned task is that of the last popup opened. If
        /// none pass, the task that comes back is already complete.
        /// </summary>
        public Task ProcessExtraWinAsync(ExtraWinType winType, CancellationToken token)
        {
            var winTask = Task.CompletedTask;

            if (_featuresChecker.IsEnabled(FeatureType.BaseGame_BigWinMessaging) && winType.IsBigWin())
                winTask = _popupManager.OpenPopupAsync<ShowExtraWinPopupController<BigWinPopup>, Unit, Unit>(
                    Unit.Nothing, token, BlockingActionCommandType.BigWin, false);
            if (_featuresChecker.IsEnabled(FeatureType.BaseGame_MegaWinMessaging) && winType.IsMegaWin())
                winTask = _popupManager.OpenPopupAsync<ShowExtraWinPopupController<MegaWinPopup>, Unit, Unit>(
                    Unit.Nothing, token, BlockingActionCommandType.MegaWin, false);
            if (winType.IsSuperWin())
                winTask = _popupManager.OpenPopupAsync<ShowExtraWinPopupController<SuperWinPopup>, Unit, Unit>(
                    Unit.Nothing, token, BlockingActionCommandType.SuperWin, false);

            return winTask;
        }

        #region Privates

        private readonly IMachineOpenPopupManager _popupManager;
        private readonly IFeaturesChecker _featuresChecker;

        #endregion
    }
}
