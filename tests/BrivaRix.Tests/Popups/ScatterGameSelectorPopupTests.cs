/*
 * Checks the scatter game selector popup. With two buttons configured, only the first press raises
 * the selection event. Handing the chosen game to the final animation then closes the popup with
 * that same game.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Scene.V3.Widgets;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using TelmeRia.Slot.ScatterGameSelector;
using Xunit;

namespace BrivaRix.Tests.Popups
{
    public class ScatterGameSelectorPopupTests
    {
        [Fact]
        public async Task OnlyTheFirstPressIsToldAndTheAnswerClosesThePopupWithTheGame()
        {
            var stage = new PopupStage();
            var popup = new SlotUiControlFactory(stage.Game).CreateAndInitialize<ScatterGameSelectorPopup>("slot/popups/choosefeature/scene.object");
            // A count of 2 and the pattern item_{0} make the popup look for buttons named item_0
            // and item_1.
            popup.Configure(new ScatterPopupConfigurationDto { ButtonCount = 2, ButtonNamePattern = "item_{0}" });
            var selected = new List<int>();
            GameSelected result = null;
            popup.ButtonSelected += selected.Add;
            popup.OnClosed += game => result = game;

            popup.SceneObject.FindById<ButtonNode>("item_1").DoClick();
            // A second press after item_1 is expected to be ignored.
            popup.SceneObject.FindById<ButtonNode>("item_0").DoClick();
            // The selection event may arrive asynchronously, so the stage runs until it does.
            await stage.RunUntil(() => selected.Count > 0);
            // Two scatter entries, with index 1 picking the second, the one with 8 free spins.
            var game = new GameSelected(new List<ScatterInfo> { new ScatterInfo(), new ScatterInfo { FreeSpinCount = 8 } }, 1);
            popup.ShowFinalAnimation(game);

            // Only index 1 is recorded, so the later press on item_0 was never reported.
            Assert.Equal(new[] { 1 }, selected);
            Assert.Same(game, result);
        }
    }
}
