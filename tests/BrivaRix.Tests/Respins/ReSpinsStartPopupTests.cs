/*
 * Covers both halves of the re-spins start popup. ReSpinsStartController opens
 * ReSpinsStartPopupController through the popup manager with a StartReSpinDto taken from the
 * current response. The recorded parameters are then given to the real popup controller on a test
 * stage, so the count shown is the one the first half produced. The start button must complete the
 * controller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BrivaRix.Tests.Popups;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.BlockingAction;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.RespinsSlot.Start.Controllers;
using TelmeRia.Shared.Slot.RespinsSlot.Start.Popups;
using Xunit;
using ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.Start.V3;

namespace BrivaRix.Tests.Respins
{
    public class ReSpinsStartPopupTests
    {
        private class Responses : IResponseProvider<SpinResponse>
        {
            public SpinResponse Current { get; set; }
            public SpinResponse Previous { get; set; }
        }

        private class PopupManager : IMachineOpenPopupManager
        {
            public Type Opened;
            public object Parameters;

            /// <summary>
            /// Records the controller type and parameters and returns a completed default result
            /// without showing anything.
            /// </summary>
            public Task<TResult> OpenPopupAsync<TController, TParameters, TResult>(TParameters parameters, CancellationToken token,
                BlockingActionCommandType commandType, bool isUnique) where TController : Slots.Common.Controllers.ControllerWithResultBase<TResult>
            {
                Opened = typeof(TController);
                Parameters = parameters;
                return Task.FromResult(default(TResult));
            }
        }

        [Fact]
        public async Task StartPopupShowsTheSpinsRespinsUntilItsStartButtonClosesIt()
        {
            var manager = new PopupManager();
            // A current response with ReSpinCount 3 is expected to show "3" in the popup's text
            // node.
            await new ReSpinsStartController(manager, new Responses { Current = new SpinResponse { ReSpinCount = 3 } })
                .ShowPopupAsync(CancellationToken.None);
            Assert.Equal(typeof(ReSpinsStartPopupController), manager.Opened);

            var stage = new PopupStage();
            // The cast fails if the start controller passed anything other than a StartReSpinDto.
            var controller = new ReSpinsStartPopupController(new SlotUiControlFactory(stage.Game), stage, (StartReSpinDto)manager.Parameters);
            await controller.InitializeAsync();
            controller.Start();
            var popup = await stage.Shown<StartReSpinPopup>();

            Assert.False(controller.IsCompleted);
            Assert.Equal("3", popup.SceneObject.FindById<AbstractTextRendererNode>("text").TextRenderer.Text);
            popup.SceneObject.FindById<ButtonNode>("start_button").DoClick();
            // Completion after the click is awaited by running the stage rather than checked right
            // away.
            await stage.RunUntil(() => controller.IsCompleted);
            Assert.True(controller.IsCompleted);
        }
    }
}
