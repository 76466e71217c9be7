/*
 * Checks the global overlay request on the event aggregator. With a loading overlay controller in
 * place, the overlay takes back presses until the requested delay ends. With no controller, the
 * returned task still completes after the delay.
 */
using System;
using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.Navigation;
using Slots.Common.Screen;
using TelmeRia.Shared;
using ZALVETIA.Common.UserInterface.Overlay;
using Xunit;

namespace BrivaRix.Tests.Zalvetia
{
    public class GlobalOverlayTests
    {
        [Fact]
        public async Task OverlayAskedThroughTheAggregatorStaysUpForTheDelay()
        {
            var game = new SlotsGame();
            var aggregator = new EventAggregator();
            var controller = new LoadingOverlayController(game, new NavigationStackService(), new UiControlFactory(game), aggregator);
            await controller.InitializeAsync();

            // Not awaited yet, so the overlay is still up for the back-press check that follows.
            var shown = aggregator.ShowGlobalOverlay(100);
            // While the overlay is up, a back press is taken by it.
            Assert.True(controller.OnNavigateBack());

            await shown;
            // Once the delay has passed the overlay is gone and back presses fall through.
            Assert.False(controller.OnNavigateBack());
            // Keeps the controller reachable until this point, so a collection during the awaits
            // cannot remove it.
            GC.KeepAlive(controller);
        }

        [Fact]
        public async Task WithNoOverlayControllerTheDelayStillPasses()
        {
            var shown = new EventAggregator().ShowGlobalOverlay(10);
            await shown;
            Assert.True(shown.IsCompletedSuccessfully);
        }
    }
}
