/*
 * Checks that the board panel screen, given skip cards and an end time, writes the card count and
 * a days, hours and minutes countdown into its scene nodes. A stub tooltip controller stands in
 * for the real one so only the screen's own filling of text is tested.
 */
using System;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Timer;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI;
using ZALVETIA.Common.UI.UserInterface.OctopusTreasure.BoardUI;
using ZALVETIA.Common.UI.UserInterface.VladChallenge.BoardUI.InfoTooltip;

namespace BrivaRix.Tests.Zalvetia
{
    public class BoardPanelScreenTests
    {
        /// <summary>
        /// Does nothing and completes at once, so showing or hiding a tooltip never blocks the
        /// screen.
        /// </summary>
        private class NoTooltip : IBoardGameInfoTooltipControler
        {
            public void Initialize(ControlNode parentScene, ControlNode tooltip, Action show, Action hide) { }
            public Task ShowAsync() => Task.CompletedTask;
            public Task HideAsync() => Task.CompletedTask;
            public void Dispose() { }
        }

        [Fact]
        public async Task OpeningTheBoardShowsTheSkipCardsAndTheTimeLeftToTheEnd()
        {
            var game = new Game();
            var screen = new BoardGameBoardPanelScreen(new ControlNode(game) { Blank = true }, new CountdownWrapper(game), new NoTooltip());
            screen.Initialize();

            await screen.InitializeAsync(new InfinityChallengeBoardPanelScreenParams
            {
                SkipCardsInfo = new SkipCardsInfo { CardCount = 3 },
                RemainingTime = DateTime.UtcNow + new TimeSpan(1, 2, 3, 30),
                IsLastBoard = true
            });

            var timer = screen.SceneObject.FindById<ControlNode>("timer");
            Assert.Equal("3", screen.SceneObject.FindById<BitmapTextNode>("commonSkipNotificationTxt").TextRenderer.Text);
            // Each countdown unit is shown as two digits, so 1 day renders as "01".
            Assert.Equal("01", timer.FindById<BitmapTextNode>("timerValueDays").TextLineRenderer.Text);
            Assert.Equal("02", timer.FindById<BitmapTextNode>("timerValueHours").TextLineRenderer.Text);
            Assert.Equal("03", timer.FindById<BitmapTextNode>("timerValueMinutes").TextLineRenderer.Text);
        }
    }
}
