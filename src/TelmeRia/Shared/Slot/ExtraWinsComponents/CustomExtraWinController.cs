/*
 * Opens the custom Big Win or Mega Win popup for a win type through the machine popup manager,
 * each one only when its messaging feature is enabled, and returns a task the caller can await
 * until the popup is done.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.BigWin;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.MegaWin;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Popups.MegaWin;
using Monosyne;
using Slots.Common.BlockingAction;
using Slots.Common.FeatureChecker;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents
{
    public class CustomExtraWinController : IExtraWinController
    {
        #region Ctor

        public CustomExtraWinController(IMachineOpenPopupManager popupManager, IFeaturesChecker featuresChecker)
        {
            _popupManager = popupManager;
            _featuresChecker = featuresChecker;
        }

        #endregion

        /// <summary>
        /// The task starts out completed, so a win type that passes no check finishes at once; when
        /// both checks pass, both popups are opened but only the Mega Win task is returned, because
        /// it replaces the Big Win one.
        /// </summary>
        public Task ProcessExtraWinAsync(ExtraWinType winType, CancellationToken token)
        {
            var winTask = Task.CompletedTask;

            if (_featuresChecker.IsEnabled(FeatureType.BaseGame_BigWinMessaging) && winType.IsBigWin())
                winTask = _popupManager.OpenPopupAsync<ShowCustomExtraWinPopupController<CustomBigWinPopup>, Unit, Unit>(
                    Unit.Nothing, token, BlockingActionCommandType.BigWin, false);
            if (_featuresChecker.IsEnabled(FeatureType.BaseGame_MegaWinMessaging) && winType.IsMegaWin())
                winTask = _popupManager.OpenPopupAsync<ShowCustomExtraWinPopupController<CustomMegaWinPopup>, Unit, Unit>(
                    Unit.Nothing, token, BlockingActionCommandType.MegaWin, false);

            return winTask;
        }

        #region Privates

        private readonly IMachineOpenPopupManager _popupManager;
        private readonly IFeaturesChecker _featuresChecker;

        #endregion
    }
}
