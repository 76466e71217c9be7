/*
 * Puts the journey top panel in its mini-game state, clicks its play-video button through the
 * scene, and counts how often the video and menu events are raised, expecting one raise of the
 * video event and none of the menu event.
 */
using Monosyne;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.LantavexJourney.TopPanel;

namespace BrivaRix.Tests.Zalvetia
{
    public class AlbumTopPanelTests
    {
        [Fact]
        public void ThePlayVideoButtonOfTheMiniGameRaisesTheVideoClick()
        {
            var panel = new UiControlFactory(new Game()).CreateAndInitialize<LantavexJourneyTopPanelUiControl>();
            var video = 0;
            var menu = 0;
            panel.VideoButtonClicked += () => video++;
            panel.MenuButtonClicked += () => menu++;
            panel.SetMiniGameState(1000);

            panel.SceneObject.FindById<ButtonNode>("playVideoButton").DoClick();

            Assert.Equal(1, video);
            // A zero menu count shows the click does not reach the menu event.
            Assert.Equal(0, menu);
        }
    }
}
