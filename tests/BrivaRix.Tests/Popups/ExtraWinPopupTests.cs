/*
 * Checks how ExtraWinController maps a win type to a popup. A recording popup manager notes which
 * controller type each OpenPopupAsync call asks for and answers with a default result. A feature
 * checker reports every feature as on or off through a single flag. The theory covers the mapping
 * with features on; the fact shows that with features off, among big, mega and super wins only the
 * super win opens a popup.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.BlockingAction;
using Slots.Common.Controllers;
using Slots.Common.FeatureChecker;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.BigWin;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.MegaWin;
using ZALVETIA.Common.UI.UserInterface.Popups.ExtraWin.SuperWin;

namespace BrivaRix.Tests.Popups
{
    public class ExtraWinPopupTests
    {
        private class PopupManager : IMachineOpenPopupManager
        {
            public readonly List<Type> Opened = new List<Type>();

            public Task<TResult> OpenPopupAsync<TController, TParameters, TResult>(TParameters parameters, CancellationToken token,
                BlockingActionCommandType commandType, bool isUnique) where TController : ControllerWithResultBase<TResult>
            {
                Opened.Add(typeof(TController));
                // Completing at once with default(TResult) lets ProcessExtraWinAsync finish
                // without any popup being shown.
                return Task.FromResult(default(TResult));
            }
        }

        private class Features : IFeaturesChecker
        {
            public bool Enabled;
            /// <summary>
            /// This event is never raised here; the flag is set before the controller is created.
            /// </summary>
            public event Action OnFeaturesStatusUpdated;
            public bool IsEnabled(FeatureType feature) => Enabled;
        }

        [Theory]
        [InlineData(ExtraWinType.BigWinAndDust, typeof(ShowExtraWinPopupController<BigWinPopup>))]
        [InlineData(ExtraWinType.EpicWin, typeof(ShowExtraWinPopupController<MegaWinPopup>))]
        [InlineData(ExtraWinType.SuperWin, typeof(ShowExtraWinPopupController<SuperWinPopup>))]
        public async Task TheWinTypePicksItsPopup(ExtraWinType winType, Type controller)
        {
            var manager = new PopupManager();

            await new ExtraWinController(manager, new Features { Enabled = true }).ProcessExtraWinAsync(winType, CancellationToken.None);

            Assert.Equal(new[] { controller }, manager.Opened);
        }

        [Fact]
        public async Task WithTheMessagingFeaturesOffOnlyTheSuperWinIsShown()
        {
            var manager = new PopupManager();
            var controller = new ExtraWinController(manager, new Features { Enabled = false });

            await controller.ProcessExtraWinAsync(ExtraWinType.BigWin, CancellationToken.None);
            await controller.ProcessExtraWinAsync(ExtraWinType.MegaWin, CancellationToken.None);
            await controller.ProcessExtraWinAsync(ExtraWinType.SuperWin, CancellationToken.None);

            Assert.Equal(new[] { typeof(ShowExtraWinPopupController<SuperWinPopup>) }, manager.Opened);
        }
    }
}
