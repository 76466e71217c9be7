using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Navigation;
using Slots.Common.Scene.Components;
using Slots.Common.StagesBase;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End;
using TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.End.Data;
using Xunit;

namespace BrivaRix.Tests.Popups
{
    public class FreeSpinsEndPopupTests
    {
        private class Stage : IStage, IStageHolder
        {
            public Stage(IViewContext screen) => Screen = screen;
            public CancellationToken StageCancellationToken => CancellationToken.None;
            public IViewContext Screen { get; }
            public IStage CurrentStage => this;
        }

        [Fact]
        public async Task EndPopupShowsTheWinUntilItsBackButtonClosesIt()
        {
            var game = new SlotsGame();
            var stage = new Stage(new ViewContextV3Base(game.ComponentManager, new NavigationStackService()));
            var controller = new Slot278FreeSpinsEndPopupController(new SlotUiControlFactory(game), stage,
                new Slot278FreeSpinsEndDto(1500, 12, 0, false, true));

            await controller.InitializeAsync();
            controller.Start();
            Slot278FreeSpinsEndPopup popup = null;
            for (var i = 0; i < 100 && popup == null; i++)
            {
                game.Tick(TimeSpan.FromMilliseconds(50));
                await Task.Delay(1);
                popup = game.Children.OfType<Slot278FreeSpinsEndPopup>().FirstOrDefault();
            }

            Assert.Equal("1,500", popup.SceneObject.FindById<AbstractTextRendererNode>("totalwin_text").TextRenderer.Text);
            Assert.Equal("12", popup.SceneObject.FindById<AbstractTextRendererNode>("spinsWin_text").TextRenderer.Text);
            Assert.False(controller.IsCompleted);
            popup.SceneObject.FindById<ButtonNode>("back_button").DoClick();
            for (var i = 0; i < 100 && !controller.IsCompleted; i++)
            {
                game.Tick(TimeSpan.FromMilliseconds(50));
                await Task.Delay(1);
            }
            Assert.True(controller.IsCompleted);
        }
    }
}
